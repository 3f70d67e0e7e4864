/*
 * Prepares collections from the CollectionsMockData scriptable object rather than the service. It
 * builds the albums lite data and the album at index 0 from that object. The promise chain runs in
 * order: build the lite data, record the first current album id, build the album and mark it as
 * the currently viewed album, then add it to the collections service. When the chain completes,
 * the collections view scene load signal is dispatched. A rejection is logged to the debug log and
 * Crashlytics and fails the command.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.Definitions;
using PirateKings.Collections.Signals;
using PirateKings.Collections.Types;
using PirateKings.Framework.DataTypes.Collections;
using PirateKings.Framework.ScriptableObjectTypes;
using PirateKings.Framework.ScriptableObjectTypes.Collections;
using PirateKings.Framework.Services;
using RSG;
using strange.extensions.command.impl;
using System;

namespace PirateKings.Collections.Commands
{
    public class GetAlbumsLiteDataCommand_DebugMode : Command
    {
        [Inject]
        public ICollectionsService CollectionsService { get; set; }
        [Inject]
        public LoadCollectionsViewSceneSignal LoadCollectionsViewSceneSignal { get; set; }

        /// <summary>
        /// Set from the first album in the lite data whose state is Current, or the empty string
        /// when there is none.
        /// </summary>
        string _albumId;

        public GetAlbumsLiteDataCommand_DebugMode()
        {

        }

        public override void Execute()
        {
            Retain();

            GetAlbumsLiteData()
                .Then(albumsLiteData => InitCollectionServiceWithData(albumsLiteData))
                .Then(() => GetAlbumData())
                .Then(albumData => CacheAlbum(albumData))
                .Catch(OnFailed)
                .Done(OnSuccess);
        }

        IPromise<AlbumsLiteData> GetAlbumsLiteData()
        {
            AlbumsLiteData albumsLiteData = AlbumsLiteData.CreateFromMockData(BaseDataEditingScriptableObject<CollectionsMockData>.Instance);
            return Promise<AlbumsLiteData>.Resolved(albumsLiteData);
        }

        IPromise<AlbumDefinition> GetAlbumData()
        {
            AlbumDefinition albumDefinition = AlbumData.CreateFromMockData(BaseDataEditingScriptableObject<CollectionsMockData>.Instance, 0);
            // The viewed album id is set here, before the album is added to the service in
            // CacheAlbum.
            CollectionsService.CurrentlyViewedAlbumId = albumDefinition.AlbumId;
            return Promise<AlbumDefinition>.Resolved(albumDefinition);
        }

        IPromise InitCollectionServiceWithData(AlbumsLiteData albumsLiteData)
        {
            _albumId = GetFirstCurrentAlbumId(albumsLiteData);
            return Promise.Resolved();
        }

        IPromise CacheAlbum(AlbumDefinition album)
        {
            CollectionsService.AddAlbum(album);
            return Promise.Resolved();
        }

        private void OnSuccess()
        {
            LoadCollectionsViewSceneSignal.Dispatch();
            Release();
        }

        void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.Collections, "InitCollectionsCommand.Exception", exception.Message);
            Fail();
        }

        private string GetFirstCurrentAlbumId(AlbumsLiteData albumsLiteData)
        {
            // Scans in list order and returns the first Current album; any later Current albums
            // are ignored.
            foreach (AlbumDefinitionLite albumDefinitionLite in albumsLiteData.Albums)
            {
                if (albumDefinitionLite.AlbumState == AlbumStateType.Current)
                {
                    return albumDefinitionLite.AlbumId;
                }
            }

            return String.Empty;
        }
    }
}
