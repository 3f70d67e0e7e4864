/*
 * Keeps downloaded textures as PNG files in a platform-specific cache folder and removes stale
 * ones on a background thread. GetTexture checks the URL and maps it to a local file named after
 * the URL's last path segment. It waits while a clearing thread is alive, then loads either the
 * local file or the remote one, and writes successful remote loads to disk. Reading a cached file
 * stamps its last access time, and the clearing thread deletes files last accessed before a
 * cutoff, so recently used files survive. One clearing thread runs per instance; a second request
 * gets 0 at once.
 */
namespace PirateKings.Managers.Caching
{
    using global::MideRel.Textures;
    using System;
    using System.Collections;
    using System.IO;
    using System.Threading;
    using global::MideRel;
    using UnityEngine;
    using global::MideRel.Extensions;
    using PirateKings.Managers.Helpers;

    /// <summary>
    /// Desktop file cache manager can do all possible operations with local file cache
    /// </summary>
    public class DesktopFileCacheManager : BaseFileCacheManager, IFileCacheManager
    {
        /// <summary>
        /// How long to keep files in cache (in days)
        /// </summary>
        public const int CACHE_DAYS = 7;

        /// <summary>
        /// Most recent clearing thread; null until the first clear request, and its IsAlive state
        /// is what makes the instance count as busy.
        /// </summary>
        private Thread _lastClearThread;
        /// <summary>
        /// Callback of the clear in progress; the thread body invokes it with the deleted count and
        /// then sets it back to null.
        /// </summary>
        private Action<int> _clearCachedFilesResultCallback;

        /// <summary>
        /// Folder with cached files
        /// </summary>
        private readonly string _cacheDirectoryPath;

        public DesktopFileCacheManager()
        {
            // Computed once here; the clearing thread reads this field rather than querying
            // Application itself.
            _cacheDirectoryPath = GetCacheDirectoryPath();
        }

        private bool IsBusyWithCleaning
        {
            get
            {
                return CheckIsBusyWithCleaning();
            }
        }

        /// <summary>
        /// Passes DateTime.MaxValue as the cutoff, which any real last access time is earlier than,
        /// so every file listed in the cache folder is deleted.
        /// </summary>
        public void ClearAllCachedFiles(Action<int> resultCallback)
        {
            // A clear already running is not joined: the caller gets 0 at once and its callback is
            // never stored.
            if (IsBusyWithCleaning)
            {
                resultCallback.SafeInvoke(0);
                return;
            }

            // The callback is stored before the thread starts because the thread body reads it
            // when it finishes.
            _clearCachedFilesResultCallback = resultCallback;
            _lastClearThread = Loom.StartSingleThread(ClearCachedFilesThreadBody, DateTime.MaxValue, ThreadPriority.Normal, true);
        }

        public void ClearExpiredCachedFiles(int secondsFileRemainingInCache, Action<int> resultCallback)
        {
            // Negative second counts become zero, and zero returns at once with a count of 0, so
            // nothing is deleted.
            secondsFileRemainingInCache = Math.Max(0, secondsFileRemainingInCache);
            TimeSpan daysSpan = TimeSpan.FromSeconds(secondsFileRemainingInCache);            

            // The busy check comes before the zero check, so a busy instance logs the refusal even
            // for a zero span.
            if (IsBusyWithCleaning)
            {
                LogTrace("DesktopFileCacheManager is already busy with cleaning cached files");
                resultCallback.SafeInvoke(0);
                return;
            }

            if (TimeSpan.Zero == daysSpan)
            {
                resultCallback.SafeInvoke(0);
                return;
            }

            // Cutoff in local time, the same clock as FileInfo.LastAccessTime; with 604800
            // seconds, a file last accessed more than seven days ago is deleted and one read
            // yesterday is kept.
            DateTime dateToDelete = DateTime.Now - daysSpan;
            _clearCachedFilesResultCallback = resultCallback;
            _lastClearThread = Loom.StartSingleThread(ClearCachedFilesThreadBody, dateToDelete, ThreadPriority.Normal, true);
        }
       
        public IEnumerator GetTexture(
            string remoteTextureUrl,
            Action<Texture2D, bool> loadCallback,
            float timeoutSeconds = 5f, 
            Texture2D fallbackTexture = null)
        {
            // Bad input is reported through the callback as (null, false) rather than thrown, so
            // the caller still receives a result.
            if (String.IsNullOrEmpty(remoteTextureUrl))
            {
                var exception = new ArgumentNullException("remoteTextureUrl");
                LogException(exception.Message, exception);
                loadCallback.SafeInvoke(null, false);
                yield break;
            }

            // Only absolute URIs pass; a relative path such as "img/a.png" is rejected here.
            if (!Uri.IsWellFormedUriString(remoteTextureUrl, UriKind.Absolute))
            {
                string exceptionMessage = String.Format("Remote texture URI isn't formated properly: {0}", remoteTextureUrl);
                var exception = new ArgumentException(exceptionMessage);
                LogException(exceptionMessage, exception);
                loadCallback.SafeInvoke(null, false);
                yield break;
            }

            string localTexturePath = GetLocalPathForRemote(remoteTextureUrl);
            // This existence check is made before waiting on the clearing thread, and its result
            // picks the local or remote branch later.
            bool isCachedLocaly = IsFileCachedLocaly(localTexturePath);

            // wait until clear thread have finished, to not to delete files which are currently asked to be loaded
            while (IsBusyWithCleaning)
            {
                yield return null;
            }

            LogTrace(String.Format("DesktopFileCacheManager:: loading texture: {0}, cached: {1}", remoteTextureUrl, isCachedLocaly));

            // process cached and remote sources processing
            yield return StartCoroutineInternal(
                GetTextureInternal(
                    remoteTextureUrl, 
                    localTexturePath, 
                    isCachedLocaly, 
                    loadCallback, 
                    timeoutSeconds, 
                    fallbackTexture));
        }
      
        /// <summary>
        /// Exposes the same mapping GetTexture uses, so other code can find where a URL's texture
        /// is stored.
        /// </summary>
        public string TranslateRemotePathToLocalCachePath(string remoteTextureUrl)
        {
            return GetLocalPathForRemote(remoteTextureUrl);
        }

        /// <summary>
        /// Returns false on web builds, where nothing is written, without touching the file system.
        /// </summary>
        public bool IsFileCached(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return false;
            }

            if (RuntimePlatformHelper.IsWeb)
            {
                return false;
            }

            string localPath = GetLocalPathForFile(fileName);
            return IsFileCachedLocaly(localPath);
        }

        /// <summary>
        /// Takes a plain file name, unlike GetLocalPathForRemote, and does not check that the file
        /// exists.
        /// </summary>
        public string GetLocalPathForFile(string fileName)
        {
            // folder to cache files
            string cacheFolderPath = GetCacheDirectoryPath();

            // local file path
            string localFilePath = Path.Combine(cacheFolderPath, fileName);

            return localFilePath;
        }

        /// <summary>
        /// Does nothing on web builds, for a null texture or for an empty path; file errors are
        /// logged, not thrown, so the load that called this still reports success.
        /// </summary>
        public void StoreTextureInLocalCache(Texture2D texture2D, string localTexturePath)
        {
            if (RuntimePlatformHelper.IsWeb)
            {
                // no 'writing files' API available in web
                return;
            }

            if (texture2D == null || String.IsNullOrEmpty(localTexturePath))
            {
                return;
            }

            try
            {
                // An existing file is deleted first so the new PNG replaces it completely.
                if (File.Exists(localTexturePath))
                {
                    File.Delete(localTexturePath);
                }

                // Stored as PNG whatever the remote format was, under the remote file name.
                File.WriteAllBytes(localTexturePath, texture2D.EncodeToPNG());
            }
            catch (Exception exception)
            {
                LogException(String.Format("Error occured during accessing file {0}", localTexturePath), exception);
            }
        }


        public bool CanCacheLocally
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 7 days * 24 * 60 * 60 = 604800 seconds.
        /// </summary>
        public int CachingPeriodInSeconds
        {
            get
            {
                return CACHE_DAYS * 24 * 60 * 60;
            }
        }

        /// <summary>
        /// Uses the existence check made in GetTexture to pick a branch; both branches hand the
        /// final result to loadCallback.
        /// </summary>
        private IEnumerator GetTextureInternal(
            string remoteTextureUrl,
            string localTexturePath,
            bool isCachedLocaly,
            Action<Texture2D, bool> loadCallback,
            float timeoutSeconds = 5f,
            Texture2D fallbackTexture = null)
        {
            if (isCachedLocaly)
            {
                yield return StartCoroutineInternal(
                    LoadFileFromLocalCache(loadCallback, localTexturePath, timeoutSeconds, fallbackTexture));
            }
            else
            {
                yield return StartCoroutineInternal(
                    LoadAndCacheFileFromRemoteSource(loadCallback, remoteTextureUrl, localTexturePath, timeoutSeconds, fallbackTexture));
            }
        }

        /// <summary>
        /// The parameter is the boxed DateTime cutoff passed to StartSingleThread by either clear
        /// method.
        /// </summary>
        private void ClearCachedFilesThreadBody(object dateToDeleteParam)
        {
            int deletedFilesCount = 0;

            var dateToDelete = (DateTime)dateToDeleteParam;
            string cacheFolder = _cacheDirectoryPath;

            // Only files directly in the cache folder are listed, not subfolders; a listing error
            // yields an empty array, so the callback reports 0.
            var filesToCheck = LoadFilesFromCacheFolder(cacheFolder);

            foreach (var filePath in filesToCheck)
            {
                FileInfo fileInfo = null;

                try
                {
                    // A path that can't be wrapped in FileInfo is logged and skipped without being
                    // counted.
                    fileInfo = new FileInfo(filePath);
                }
                catch (Exception exception)
                {
                    LogException(String.Format("Can't get access to cached file: {0}", filePath), exception);
                    continue;
                }

                // Last access time is the expiry measure because LoadFileFromLocalCache stamps it
                // on every cache read, so a file read recently survives the cutoff.
                var fileLastAccessTime = fileInfo.LastAccessTime;

                // if file have last access date from the past - delete it 
                if (fileLastAccessTime < dateToDelete)
                {
                    deletedFilesCount++;
                    File.Delete(filePath);
                }
            }

            // Reset after the call so a later clear starts without the old callback.
            if (_clearCachedFilesResultCallback != null)
            {
                _clearCachedFilesResultCallback.SafeInvoke(deletedFilesCount);
                _clearCachedFilesResultCallback = null;
            }
        }
        
        /// <summary>
        /// Is current instance performing cleaning ?
        /// </summary>
        /// <returns></returns>
        private bool CheckIsBusyWithCleaning()
        {
            // No thread yet means no clear has been requested, so the instance is free.
            if (_lastClearThread == null)
            {
                return false;
            }

            return _lastClearThread.IsAlive;
        }

        /// <summary>
        /// Load texture by path from local storage
        /// </summary>
        /// <param name="resultCallback">Callback, which returns downloaded texture and load status</param>
        /// <param name="localTexturePath">Local path to texture file</param>
        /// <param name="timeoutSeconds">timeout, when time is out load is canceled</param>
        /// <param name="fallbackTexture">Texture, which is returned, when the file can't be loaded.</param>
        /// <returns></returns>
        private IEnumerator LoadFileFromLocalCache(
            Action<Texture2D, bool> resultCallback, 
            string localTexturePath,
            float timeoutSeconds = 5f,
            Texture2D fallbackTexture = null)
        {
            Texture2D resultTexture = null;
            bool wasTextureLoaded = false;

            LogTrace(String.Format("DesktopFileCacheManager:: Load localy cached texture: {0}", localTexturePath));

            // The same service-located loader handles both cached and remote textures through one
            // URL-based call.
            ITextureUtils textureUtils = JellyServiceLocator.TextureUtils;

            yield return StartCoroutineInternal(
                textureUtils.LoadTextureFromUrl(
                    "file://" + localTexturePath, 
                    (t, l) =>
                    {
                        resultTexture = t;
                        wasTextureLoaded = l;
                        // Stamped on every callback, even when l is false, so the clearing thread
                        // treats the file as recently used.
                        UpdateLastAccessTimeForFile(localTexturePath, DateTime.Now);

                        LogTrace(String.Format("DesktopFileCacheManager:: Texture {0} loaded from cache", localTexturePath));
                    },                   
                    timeoutSeconds,
                    fallbackTexture));

            // Runs after the loader coroutine ends; if the loader never invoked its callback, this
            // reports (null, false).
            resultCallback.SafeInvoke(resultTexture, wasTextureLoaded);
        }

        /// <summary>
        /// Load texture from remote host and store it localy
        /// </summary>
        /// <param name="resultCallback">Callback, which returns downloaded texture and load status</param>
        /// <param name="textureRemoteUrl">Url to remote texture</param>
        /// <param name="localFilePath">Local path to texture file</param>
        /// <param name="timeoutSeconds">timeout, when time is out load is canceled</param>
        /// <param name="fallbackTexture">Texture, which is returned, when network is unavailable</param>
        /// <returns></returns>
        private IEnumerator LoadAndCacheFileFromRemoteSource(
            Action<Texture2D, bool> resultCallback, 
            string textureRemoteUrl,            
            string localFilePath,
            float timeoutSeconds = 5f,
            Texture2D fallbackTexture = null)
        {
            Texture2D resultTexture = null;
            bool wasTextureLoaded = false;

            LogTrace(String.Format("DesktopFileCacheManager:: Load remotely hosted texture: {0}", textureRemoteUrl));

            ITextureUtils textureUtils = JellyServiceLocator.TextureUtils;

            yield return StartCoroutineInternal(
                textureUtils.LoadTextureFromUrl(
                    textureRemoteUrl,
                    (t, l) =>
                    {
                        resultTexture = t;
                        wasTextureLoaded = l;
                        // The texture is written to disk only when the load reported success,
                        // so a fallback texture is not cached under this name.
                        if (l)
                        {
                            StoreTextureInLocalCache(resultTexture, localFilePath);
                        }

                        LogTrace(String.Format("DesktopFileCacheManager:: Texture {0} loaded from remote source", textureRemoteUrl));
                    },
                    timeoutSeconds,
                    fallbackTexture));

            resultCallback.SafeInvoke(resultTexture, wasTextureLoaded);
        }

        /// <summary>
        /// Update last access time for file to support writeless mode
        /// </summary>
        /// <param name="filePath">Path to cached file</param>
        /// <param name="accessTime">Last access time</param>
        private void UpdateLastAccessTimeForFile(string filePath, DateTime accessTime)
        {
            // Missing files are skipped and file errors are logged, so a failed stamp does not
            // stop the load callback.
            try
            {
                if (!File.Exists(filePath))
                {
                    return;
                }

                var fileInfo = new FileInfo(filePath);
                fileInfo.LastAccessTime = accessTime;
                // Refresh reloads this FileInfo's cached attributes after the change.
                fileInfo.Refresh();
            }
            catch (Exception exception)
            {
                LogException(String.Format("Can't update LastAccessTime for file {0}", filePath), exception);
            }
        }

        /// <summary>
        /// Check if file cached locally in LFS
        /// </summary>
        /// <param name="fullTextureLocalPath"></param>
        /// <returns></returns>
        private bool IsFileCachedLocaly(string fullTextureLocalPath)
        {
            return File.Exists(fullTextureLocalPath);
        }

        /// <summary>
        /// Translate remote path to local
        /// </summary>
        /// <param name="textureUrl">Remote file path</param>
        /// <returns>Local file path</returns>
        private string GetLocalPathForRemote(string textureUrl)
        {
            // An unparsable URL yields an empty name here.
            string fileName = GetFileNameForUri(textureUrl);

            // folder to cache files
            string cacheFolderPath = GetCacheDirectoryPath();

            // computed local file path
            string localFilePath = Path.Combine(cacheFolderPath, fileName);

            return localFilePath;
        }

        /// <summary>
        /// Extract file name from remote link
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private string GetFileNameForUri(string uri)
        {
            // Query and fragment are dropped because Uri.LocalPath holds only the path part.
            try
            {
                Uri uriInstance = new Uri(uri);
                string fileName = Path.GetFileName(uriInstance.LocalPath);
                return fileName;
            }
            catch (Exception exception)
            {
                LogException(String.Format("Can't get file name from texture URI: {0}", uri), exception);
            }

            return String.Empty;
        }

        private string GetCacheDirectoryPath()
        {
            // iOS and Windows players cache under temporaryCachePath; Android and every other
            // platform use persistentDataPath.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Path.GetFullPath(Application.persistentDataPath);
                case RuntimePlatform.IPhonePlayer:
                    return Path.GetFullPath(Application.temporaryCachePath);
                case RuntimePlatform.WindowsPlayer :
                    return Path.GetFullPath(Application.temporaryCachePath);
                default:
                    return Path.GetFullPath(Application.persistentDataPath);
            }
        }

        private string[] LoadFilesFromCacheFolder(string folder)
        {
            try
            {
                // The folder is created if missing, so a first clear gets an empty list instead of
                // failing.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                return Directory.GetFiles(folder);
            }
            catch (Exception exception)
            {
                LogException(String.Format("Can't load files from cache folder {0}", folder), exception);
            }
            return new string[0];
        }

    }
}
