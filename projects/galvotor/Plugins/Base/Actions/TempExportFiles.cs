/*
 * Holds the record for one temporary export file: its location on disk, the export file name and
 * sub-task context it belongs to, and the types and file-list property names that have written
 * into it. The two lists are created empty on first read, so callers can add to them without a
 * null check.
 */
using galvotor.OffSite.ServiceLayer.Interfaces.Session;
using System;
using System.Collections.Generic;
using System.IO;

namespace galvotor.Plugins.Base.Actions
{
    public class TempExportFiles
    {
        private FileInfo _tempFileNameAndLocation;
        private List<Type> _types;
        private List<string> _fileListPropertyNames;
        private string _exportFileName;
        private SubTaskContext _subTaskContext;

        public FileInfo TempFileNameAndLocation { get => _tempFileNameAndLocation; set => _tempFileNameAndLocation = value; }
        public List<Type> Types { get => _types ?? (_types = new List<Type>()); set => _types = value; }
        public List<string> FileListPropertyNames { get => _fileListPropertyNames ?? (_fileListPropertyNames = new List<string>()); set => _fileListPropertyNames = value; }
        public string ExportFileName { get => _exportFileName; set => _exportFileName = value; }
        public SubTaskContext SubTaskContext { get => _subTaskContext; set => _subTaskContext = value; }
    }
}
