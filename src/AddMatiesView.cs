/*
 * Exposes one click handler that passes each press on to ButtonClicked subscribers through
 * SafeInvoke.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;

public class AddMatiesView : View
{
    public AddMatiesView()
        : base()
    {
    }

    public event Action ButtonClicked;

    public void AddMatiesButtonClicked()
    {
        ButtonClicked.SafeInvoke();
    }
}
