// Stand-in for StrangeIoC's [Inject] attribute (not the library): marks a property or field to fill, by type and optional name.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
public class Inject : Attribute
{
    public Inject()
    {
    }

    public Inject(object name)
    {
        this.name = name;
    }

    public object name { get; }
}
