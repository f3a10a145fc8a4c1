// Stand-in for ComponentOne C1.C1Zip (C1ZipFile, its Entries and CompressionLevelEnum), written from
// the calls of 003 Form_SendMail; the zip work is handed on to System.IO.Compression
// (net48: reference System.IO.Compression and System.IO.Compression.FileSystem).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
    public enum CompressionLevelEnum { NoCompression, BestSpeed, DefaultCompression, BestCompression }

    /// <summary>A zip file on disk; entries added are written at once.</summary>
    public class C1ZipFile : IDisposable
    {
        private string _fileName;
        private ZipArchive _archive;
        private readonly C1ZipEntryCollection _entries;

        public C1ZipFile() { _entries = new C1ZipEntryCollection(this); CompressionLevel = CompressionLevelEnum.DefaultCompression; }

        /// <summary>Opens the zip; with create true a new empty zip replaces any file of that name.</summary>
        public C1ZipFile(string fileName, bool create) : this()
        {
            if (create) Create(fileName); else Open(fileName);
        }

        public C1ZipFile(string fileName) : this(fileName, !File.Exists(fileName)) { }

        public CompressionLevelEnum CompressionLevel { get; set; }
        public string FileName { get { return _fileName; } }
        public C1ZipEntryCollection Entries { get { return _entries; } }

        public void Create(string fileName)
        {
            Close();
            _fileName = Path.GetFullPath(fileName);
            if (File.Exists(_fileName)) File.Delete(_fileName);
            _archive = ZipFile.Open(_fileName, ZipArchiveMode.Create);
            _archive.Dispose();
            _archive = null;
        }

        public void Open(string fileName)
        {
            Close();
            _fileName = Path.GetFullPath(fileName);
            if (!File.Exists(_fileName)) throw new FileNotFoundException("Zip file not found", _fileName);
        }

        internal ZipArchive Archive
        {
            get
            {
                if (_fileName == null) throw new InvalidOperationException("No zip file is open.");
                if (_archive == null) _archive = ZipFile.Open(_fileName, ZipArchiveMode.Update);
                return _archive;
            }
        }

        internal System.IO.Compression.CompressionLevel Level
        {
            get
            {
                switch (CompressionLevel)
                {
                    case CompressionLevelEnum.NoCompression: return System.IO.Compression.CompressionLevel.NoCompression;
                    case CompressionLevelEnum.BestSpeed: return System.IO.Compression.CompressionLevel.Fastest;
                    default: return System.IO.Compression.CompressionLevel.Optimal;
                }
            }
        }

        /// <summary>Writes everything out and releases the file.</summary>
        public void Close()
        {
            if (_archive != null) { _archive.Dispose(); _archive = null; }
        }

        public void Dispose() { Close(); }
    }

    /// <summary>One entry of the zip.</summary>
    public class C1ZipEntry
    {
        private readonly ZipArchiveEntry _e;
        internal C1ZipEntry(ZipArchiveEntry e) { _e = e; }
        public string FileName { get { return _e.FullName; } }
        public long SizeUncompressed { get { return _e.Length; } }
        public long SizeCompressed { get { return _e.CompressedLength; } }
        public DateTime Date { get { return _e.LastWriteTime.DateTime; } }
    }

    /// <summary>The entries of a zip file.</summary>
    public class C1ZipEntryCollection : IEnumerable
    {
        private readonly C1ZipFile _zip;
        internal C1ZipEntryCollection(C1ZipFile zip) { _zip = zip; }

        public int Count { get { return _zip.Archive.Entries.Count; } }
        public C1ZipEntry this[int index] { get { return new C1ZipEntry(_zip.Archive.Entries[index]); } }
        public C1ZipEntry this[string name]
        {
            get { ZipArchiveEntry e = _zip.Archive.GetEntry(name.Replace('\\', '/')); return e == null ? null : new C1ZipEntry(e); }
        }

        /// <summary>Adds a file under its own name without folders.</summary>
        public void Add(string fileName) { Add(fileName, 1); }

        /// <summary>Adds a file; the entry name keeps the last pathLevels parts of its path
        /// (1 = the file name alone, 2 = its folder and name ...). An entry of the same name is replaced.</summary>
        public void Add(string fileName, int pathLevels)
        {
            string full = Path.GetFullPath(fileName);
            string[] parts = full.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, '\\' }, StringSplitOptions.RemoveEmptyEntries);
            int keep = Math.Max(1, Math.Min(pathLevels, parts.Length));
            string name = string.Join("/", parts, parts.Length - keep, keep);
            Add(full, name);
        }

        /// <summary>Adds a file under the given entry name.</summary>
        public void Add(string fileName, string entryName)
        {
            ZipArchive a = _zip.Archive;
            ZipArchiveEntry old = a.GetEntry(entryName);
            if (old != null) old.Delete();
            // the logs may still be open for writing by the program that writes them
            using (FileStream src = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                ZipArchiveEntry e = a.CreateEntry(entryName, _zip.Level);
                e.LastWriteTime = File.GetLastWriteTime(fileName);
                using (Stream dst = e.Open()) src.CopyTo(dst);
            }
        }

        public void Remove(string entryName)
        {
            ZipArchiveEntry e = _zip.Archive.GetEntry(entryName);
            if (e != null) e.Delete();
        }

        /// <summary>Writes an entry out to a file.</summary>
        public void Extract(string entryName, string destFileName)
        {
            ZipArchiveEntry e = _zip.Archive.GetEntry(entryName.Replace('\\', '/'));
            if (e == null) throw new FileNotFoundException("No such entry", entryName);
            e.ExtractToFile(destFileName, true);
        }

        public IEnumerator GetEnumerator()
        {
            List<C1ZipEntry> l = new List<C1ZipEntry>();
            foreach (ZipArchiveEntry e in _zip.Archive.Entries) l.Add(new C1ZipEntry(e));
            return l.GetEnumerator();
        }
    }
}
