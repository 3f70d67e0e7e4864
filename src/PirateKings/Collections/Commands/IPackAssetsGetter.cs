/*
 * Turns a list of unclaimed pack definitions into a first-in, first-out queue of
 * ShowPackCommands.PackAssets.
 */
namespace PirateKings.Collections.Commands
{
    using System.Collections.Generic;
    using PirateKings.Collections.Definitions;

    public interface IPackAssetsGetter
    {
        Queue<ShowPackCommands.PackAssets> GetPacksAssetsQueue(List<PackDefinition> unclaimedPacks);
    }
}
