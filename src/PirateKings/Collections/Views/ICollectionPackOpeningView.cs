/*
 * Plays the pack opening sequence for one ShowPackCommands.CardPackData, returning a promise.
 */
namespace PirateKings.Collections.Views
{
    using PirateKings.Collections.Commands;
    using RSG;

    public interface ICollectionPackOpeningView
    {
        IPromise ShowPackOpeningSequence(Commands.ShowPackCommands.CardPackData cardPackData);
    }
}
