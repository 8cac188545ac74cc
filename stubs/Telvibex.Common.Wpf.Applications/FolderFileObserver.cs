/*
 * Stand-in for the maker's folder observer: watches a folder for files of one extension and
 * reports the current file list whenever files are created, changed, renamed or deleted, on the
 * application's UI thread when there is one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvibex.Common.Wpf.Applications
{
    public partial class FolderFileObserver : IDisposable
    {
        private readonly string _extension;
        private FileSystemWatcher _watcher;

        /// <param name="extension">File extension without dot, e.g. "ppdpf".</param>
        public FolderFileObserver(string extension)
        {
            _extension = extension.TrimStart('.');
        }

        public event Action<List<string>> OnFolderContentChanged;

        public string Folder { get; private set; }

        /// <summary>Watches the given folder (a missing folder is not watched).</summary>
        public void SetFolder(string folder)
        {
            _watcher?.Dispose();
            _watcher = null;
            Folder = folder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return;
            _watcher = new FileSystemWatcher(folder, "*." + _extension);
            _watcher.Created += (s, e) => Raise();
            _watcher.Changed += (s, e) => Raise();
            _watcher.Deleted += (s, e) => Raise();
            _watcher.Renamed += (s, e) => Raise();
            _watcher.EnableRaisingEvents = true;
        }

        public List<string> GetFiles()
        {
            if (string.IsNullOrEmpty(Folder) || !Directory.Exists(Folder)) return new List<string>();
            return Directory.GetFiles(Folder, "*." + _extension).OrderBy(f => f).ToList();
        }

        private void Raise()
        {
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(new Action(Raise));
                return;
            }
            OnFolderContentChanged?.Invoke(GetFiles());
        }

        public void Dispose()
        {
            _watcher?.Dispose();
            _watcher = null;
        }
    }
}
