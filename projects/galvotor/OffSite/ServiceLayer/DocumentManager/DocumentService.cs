/*
 * Keeps records of offsite documents in the contract database and keeps each document's content as
 * a file in a local store directory, named after the record's Id. GetDocumentMetaData is the
 * shared lookup that nearly every other method builds on. The insert and insert-or-update methods
 * first settle the record: they reuse it, clean up duplicates, or create a new one. Only after
 * that do they write the content under the returned record's Id, so the record must exist before
 * its file does. Deletion is either soft (IsDeleted) or a hard row delete, with optional removal
 * of the stored files. Every database step opens its own session, built with a mapping and a
 * policy from the contract service's ORM type container.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Common.ServiceLayer;
using galvotor.Library.Attributes;
using galvotor.Library.ConfigItems;
using galvotor.Library.Generics;
using galvotor.Library.Language.Serialization;
using galvotor.Library.Logging;
using galvotor.OffSite.Objects.DataTransfer;
using galvotor.OffSite.ServiceLayer.Base;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager;
using IQToolkit.Data;
using IQToolkit.Data.Mapping;
using galvotor.Storage.Sqlite;

#endregion

namespace galvotor.OffSite.ServiceLayer.DocumentManager {
    /// <summary>
    /// Holds no document state of its own. Every operation reads and writes through the contract
    /// service's database sessions and settings.
    /// </summary>
    public class DocumentService : galvotor.OffSite.ServiceLayer.Base.BaseService, galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager.IDocumentService {
        /// <summary>
        /// Supplies the contract database, the ORM type container used to build each session's
        /// mapping and policy, and the offsite settings that locate the local document store. Every
        /// member depends on it.
        /// </summary>
        private galvotor.OffSite.ServiceLayer.Interfaces.Contract.IContractService m_contractService;
        /// <summary>
        /// Holds the last query built by GetTable. No other member reads it.
        /// </summary>
        private IQueryable<galvotor.OffSite.Objects.OffSite.OffSiteDocument> m_databaseStuff;

        /// <summary>
        /// The service is stored as given. Every member dereferences it, so it must not be null.
        /// </summary>
        public DocumentService(IContractService contractService) {
            this.m_contractService = contractService;
        }

        /// <summary>
        /// Changes the passed object in place. ReferenceType is replaced by the type the ORM
        /// container maps it back to, and the caller's object sees the change. A null item, or a
        /// null ReferenceType, leaves everything as it was.
        /// </summary>
        private static void ConvertReferenceTypeToOriginal(dtoOffSiteDocumentMetaData item, IContractService contractService) {
            if (item != null && item.ReferenceType != null) {
                Type originalType = contractService.OrmTypeInfoContainer.GetOriginalType(item.ReferenceType);
                item.ReferenceType = originalType;
            }
        }

        /// <summary>
        /// Returns every document row, including soft-deleted ones. It also stores the query in
        /// m_databaseStuff before returning it.
        /// </summary>
        private IQueryable<galvotor.OffSite.Objects.OffSite.OffSiteDocument> GetTable()
        {
            m_databaseStuff = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                select item).AsQueryable();
            return this.m_databaseStuff;
        }

        /// <summary>
        /// Builds one query from the criteria. Each non-empty criterion narrows it with AND, and
        /// rows marked IsDeleted are always left out. Id is handled differently: it is not a filter
        /// but an extra lookup. The record with that Id is added even if it is deleted or fails the
        /// other filters. With Id "a" and FileName "x", for example, you get every live record
        /// named "x" plus record "a". With no criteria set, you get all live records. documentData
        /// must not be null.
        /// </summary>
        public List<galvotor.OffSite.Objects.DataTransfer.dtoOffSiteDocumentMetaData> GetDocumentMetaData(
            galvotor.OffSite.Objects.DataTransfer.dtoOffSiteDocumentMetaData documentData) {
            ConvertReferenceTypeToOriginal(documentData, m_contractService);
            IQueryable<galvotor.OffSite.Objects.OffSite.OffSiteDocument> query = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
               where item.IsDeleted == false
               select item).AsQueryable();

            // Fetched in its own session and filtered only by Id, so a soft-deleted record can
            // come back through this path.
            galvotor.OffSite.Objects.OffSite.OffSiteDocument specificDocument = null;
            if (!string.IsNullOrEmpty(documentData.Id))
            {
                specificDocument = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                                    where item.Id == documentData.Id
                                    select item).FirstOrDefault();
            }
            if (documentData.DocumentType != null)
            {
                query = (from item in query
                         where item.DocumentType == documentData.DocumentType
                         select item).AsQueryable();
            }

            if (!string.IsNullOrEmpty(documentData.ContextId))
            {
                query = (from item in query
                         where item.ContextId == documentData.ContextId
                         select item).AsQueryable();
            }

            if (!string.IsNullOrEmpty(documentData.DocumentId))
            {
                query = (from item in query
                         where item.DocumentId == documentData.DocumentId
                         select item).AsQueryable();
            }

            // Reference filtering needs both parts. If only ReferenceTypeDescriptor or only
            // ReferenceId is set, neither one narrows the query.
            if (!string.IsNullOrEmpty(documentData.ReferenceTypeDescriptor) &&
                !string.IsNullOrEmpty(documentData.ReferenceId))
            {
                query = (from item in query
                         where item.ReferenceTypeDescriptor == documentData.ReferenceTypeDescriptor
                         select item).AsQueryable();
                query = (from item in query
                         where item.ReferenceId == documentData.ReferenceId
                         select item).AsQueryable();
            }

            if (!string.IsNullOrEmpty(documentData.FileName))
            {
                query = (from item in query
                         where item.FileName == documentData.FileName
                         select item).AsQueryable();
            }

            if (!string.IsNullOrEmpty(documentData.ExternalFilePath))
            {
                query = (from item in query
                         where item.ExternalFilePath == documentData.ExternalFilePath
                         select item).AsQueryable();
            }

            List<dtoOffSiteDocumentMetaData> result = new List<dtoOffSiteDocumentMetaData>();
            // Enumerating the query is the point where it runs against the database.
            foreach (galvotor.OffSite.Objects.OffSite.OffSiteDocument document in query) {
                dtoOffSiteDocumentMetaData item = this.ConvertToDto(document);
                result.Add(item);
            }

            // The Id match is added only when the filters did not already return it, so the same
            // record never appears twice.
            if (specificDocument != null && !result.Any(x => x.Id == documentData.Id))
            {
                dtoOffSiteDocumentMetaData item = this.ConvertToDto(specificDocument);
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Copies the stored fields into a DTO and keeps the entity itself in
        /// OffSiteDocumentRecord, so later deletes can hand the entity back to the session.
        /// ReferenceType, CreatedOn and IsDeleted are not copied. A null input gives a null result.
        /// </summary>
        private dtoOffSiteDocumentMetaData ConvertToDto(galvotor.OffSite.Objects.OffSite.OffSiteDocument item) {
            dtoOffSiteDocumentMetaData result = null;
            if (item != null) {
                result = new dtoOffSiteDocumentMetaData();
                result.Id = item.Id;
                result.FileName = item.FileName;
                result.ExternalFilePath = item.ExternalFilePath;
                result.DocumentType = item.DocumentType;
                result.DocumentId = item.DocumentId;
                result.ReferenceTypeDescriptor = item.ReferenceTypeDescriptor;
                result.ReferenceId = item.ReferenceId;
                result.RequestDocument = item.RequestDocument;
                result.ContextId = item.ContextId;
                result.OffSiteDocumentRecord = item;
            }

            return result;
        }

        /// <summary>
        /// When passedObject is given, that entity is changed in place and returned. Otherwise a
        /// new entity is built, and it takes the DTO's Id only when one is supplied. Either way,
        /// every data field is overwritten from the DTO, CreatedOn is reset to now and IsDeleted is
        /// cleared. An update through this method therefore also revives a soft-deleted row.
        /// </summary>
        private galvotor.OffSite.Objects.OffSite.OffSiteDocument ConvertToDatabaseObject(dtoOffSiteDocumentMetaData data, galvotor.OffSite.Objects.OffSite.OffSiteDocument passedObject)
        {
            OffSiteDocument result = null;
            if (passedObject != null)
            {
                result = passedObject;
            }
            else
            {
                result = new galvotor.OffSite.Objects.OffSite.OffSiteDocument();
                // Every new record gets the same fixed constant here, not the current time.
                result.ServerTimeStamp = new DateTimeOffset(2000, 1, 1, 0, 0, 0, new TimeSpan());
                if (!string.IsNullOrEmpty(data.Id))
                {
                    result.Id = data.Id;
                }
            }

            result.FileName = data.FileName;
            result.ExternalFilePath = data.ExternalFilePath;
            // The cast throws if the DTO's DocumentType is null, so callers must set a type before
            // a record is written.
            result.DocumentType = (OffSiteDocumentTypeEnum)data.DocumentType;
            result.DocumentId = data.DocumentId;
            result.ReferenceTypeDescriptor = data.ReferenceTypeDescriptor;
            result.ReferenceId = data.ReferenceId;
            result.RequestDocument = data.RequestDocument;
            result.ContextId = data.ContextId;
            result.CreatedOn = DateTimeOffset.UtcNow;
            result.IsDeleted = false;

            return result;
        }

        /// <summary>
        /// Finds the existing records that match the criteria. Exactly one match is reused, and
        /// only its ExternalFilePath can change. No match means a new record is inserted. Any other
        /// count throws.
        /// </summary>
        public dtoOffSiteDocumentMetaData InsertDocumentMetaData(
            galvotor.OffSite.Objects.DataTransfer.dtoOffSiteDocumentMetaData documentData) {
            ConvertReferenceTypeToOriginal(documentData, m_contractService);
            List<dtoOffSiteDocumentMetaData> documents = this.GetDocumentMetaData(documentData);
            // When more than one match shares the requested FileName, all of them are
            // hard-deleted, not just the extra ones. For example, two live "a.pdf" records both
            // go, the query is run again, it now finds nothing, and a fresh record is inserted
            // further down.
            if (documents.Where(x=>x.FileName == documentData.FileName).Count() > 1) {
                this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).DeleteEntities(documents.Select(x => x.OffSiteDocumentRecord).Where(x => x.FileName == documentData.FileName));
                // Checks again after the cleanup. Matches with a different FileName survive it, so
                // two or more that share the requested RequestDocument value still count as a
                // conflict.
                documents = this.GetDocumentMetaData(documentData);
                if (documents.Where(x => x.RequestDocument == documentData.RequestDocument).Count() > 1)
                {
                    throw new Exception("more than one document of the registered type available");
                }
            }

            if (documents.Count() == 1)
            {
                dtoOffSiteDocumentMetaData result = documents.First();
                if (!string.IsNullOrEmpty(documentData.ExternalFilePath))
                {
                    result.ExternalFilePath = documentData.ExternalFilePath;
                    // Loads the entity again in a new session so the update is applied to a
                    // tracked database object, not to the DTO.
                    galvotor.OffSite.Objects.OffSite.OffSiteDocument database = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                        where item.Id == result.Id
                        select item).FirstOrDefault();
                    database.ExternalFilePath = documentData.ExternalFilePath;
                    this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).UpdateEntity(database);
                }

                return result;
            }
            else if(documents.Count() > 0)
            {
            	throw new Exception("more than one document of the registered type available");
            }
            else
            {
                // Nothing matched, so a new entity is built from the criteria themselves. Reading
                // it back returns the stored values, including any Id the database assigned.
                galvotor.OffSite.Objects.OffSite.OffSiteDocument item = this.ConvertToDatabaseObject(documentData, null);
                // Uses the Session overload with no mapping or policy arguments, unlike the other
                // calls in this class.
                this.m_contractService.ContractDatabase.Session().InsertEntity(item);
                return this.GetDocumentMetaData(documentData).FirstOrDefault();
            }
        }

        /// <summary>
        /// Works like InsertDocumentMetaData, but it favours updating. A non-request document whose
        /// type already exists has its whole record overwritten from the input. Otherwise, a single
        /// record with the same RequestDocument flag may have its path updated, and if nothing
        /// matches at all, a new record is inserted.
        /// </summary>
        public dtoOffSiteDocumentMetaData InsertOrUpdateDocumentMetaData(
            galvotor.OffSite.Objects.DataTransfer.dtoOffSiteDocumentMetaData documentData) {
            ConvertReferenceTypeToOriginal(documentData, m_contractService);
            List<dtoOffSiteDocumentMetaData> storedDocuments = this.GetDocumentMetaData(documentData);
            // This path applies only to non-request documents. A stored document of the same type
            // is rewritten with every field from the input.
            if (documentData.RequestDocument == false) {
                if (storedDocuments.Where(x => x.DocumentType == documentData.DocumentType).Any()) {
                    // Duplicates that share the DocumentId are all hard-deleted. If the fresh
                    // query still finds two or more of the same type, the call throws.
                    if (storedDocuments.Where(x => x.DocumentId == documentData.DocumentId).Count() > 1)
                    {
                        this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).DeleteEntities(storedDocuments.Select(x => x.OffSiteDocumentRecord).Where(x => x.DocumentId == documentData.DocumentId));
                        storedDocuments = this.GetDocumentMetaData(documentData);
                        if (storedDocuments.Where(x => x.DocumentType == documentData.DocumentType).Count() > 1)
                        {
                            throw new Exception("more than one document of the registered type available");
                        }
                    }

                    // Updates the first stored record. ConvertToDatabaseObject overwrites all its
                    // fields and clears IsDeleted.
                    galvotor.OffSite.Objects.OffSite.OffSiteDocument database = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                        where item.Id == storedDocuments.FirstOrDefault().Id
                        select item).FirstOrDefault();
                    database = this.ConvertToDatabaseObject(documentData, database);
                    this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).UpdateEntity(database);
                    // The read-back is filtered by DocumentId, so it returns the updated record
                    // and not another match of the same type.
                    return this.GetDocumentMetaData(documentData).Where(x=>x.DocumentId == documentData.DocumentId).FirstOrDefault();
                }
            }
            // This is the same duplicate cleanup as above. It runs for request documents, and for
            // non-request documents whose type is not stored yet.
            if (storedDocuments.Where(x => x.DocumentId == documentData.DocumentId).Count() > 1)
            {
                this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).DeleteEntities(storedDocuments.Select(x => x.OffSiteDocumentRecord).Where(x => x.DocumentId == documentData.DocumentId));
                storedDocuments = this.GetDocumentMetaData(documentData);
                if (storedDocuments.Where(x => x.DocumentType == documentData.DocumentType).Count() > 1)
                {
                    throw new Exception("more than one document of the registered type available");
                }
            }

            // Looks for exactly one stored record with the same RequestDocument flag. Zero or
            // several such records, when other records exist, fall through to the exception below.
            if (storedDocuments.Where(x => x.RequestDocument == documentData.RequestDocument).Count() == 1)
            {
                dtoOffSiteDocumentMetaData metaData = storedDocuments.Where(x => x.RequestDocument == documentData.RequestDocument).FirstOrDefault();
                // metaData was picked by an equal RequestDocument, so the update runs only when an
                // ExternalFilePath is supplied. The returned DTO gets the new path as well.
                if (!string.IsNullOrEmpty(documentData.ExternalFilePath) || metaData.RequestDocument != documentData.RequestDocument) {
                    metaData.ExternalFilePath = documentData.ExternalFilePath;
                    galvotor.OffSite.Objects.OffSite.OffSiteDocument database = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                        where item.Id == metaData.Id
                        select item).FirstOrDefault();
                    database.ExternalFilePath = documentData.ExternalFilePath;
                    database.RequestDocument = documentData.RequestDocument;
                    this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).UpdateEntity(database);
                }

            	return metaData;
            }
            else if(storedDocuments.Count > 0)
            {
                throw new Exception("more than one document of the registered type available");
            }
            else
            {
                // Nothing is stored, so the input becomes a new record and is read back through
                // the same criteria.
                galvotor.OffSite.Objects.OffSite.OffSiteDocument item = this.ConvertToDatabaseObject(documentData, null);
                this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).InsertEntity(item);
                return this.GetDocumentMetaData(documentData).FirstOrDefault();
            }
        }

        /// <summary>
        /// Copies the source into the target file in chunks of 16384 bytes. It does this only when
        /// the settings say the store is owned here and has a path. Otherwise it silently does
        /// nothing, and a null source does nothing either. The target is created or truncated. The
        /// source must be seekable, because Length and Position are used.
        /// </summary>
        private void InternalInsertStreamDocument(Stream sourcestream, FileInfo targetStream) {
            int chunkSize = 16384;
            int bytesToTransfer = chunkSize;
            long count = 0;
            if (this.m_contractService.GetOffSiteSettings().StoreOwnedByGalvoTor.Value && !string.IsNullOrEmpty(this.m_contractService.GetOffSiteSettings().GalvotorDocumentStore.Value)) {
                if (sourcestream != null) {
                    byte[] byteArr;
                    using (FileStream filestr =
                        new FileStream(targetStream.FullName, FileMode.Create)) {
                        using (BinaryWriter bw = new BinaryWriter(filestr)) {
                            // The first read is the smaller of one chunk and the whole stream. An
                            // empty stream reads 0 bytes and leaves an empty file.
                            if (sourcestream.Length > chunkSize) {
                                bytesToTransfer = chunkSize;
                            }
                            else {
                                bytesToTransfer = Convert.ToInt32(sourcestream.Length);
                            }

                            byteArr = new byte[bytesToTransfer];
                            // Rewinds so the whole stream is copied, even if the caller has
                            // already read from it.
                            sourcestream.Position = 0;
                            count = 0;
                            // Disposing the BinaryReader also closes the source stream, so the
                            // caller cannot use it afterwards.
                            using (BinaryReader br = new BinaryReader(sourcestream)) {
                                int readedBytes = br.Read(byteArr, 0, bytesToTransfer);
                                count += readedBytes;
                                while (readedBytes > 0) {
                                    bw.Write(byteArr);
                                    // Each later read asks only for the bytes still left, so the
                                    // last array is sized to the tail. For 40000 bytes the reads
                                    // are 16384, 16384 and 7232, then a 0-byte read ends the loop.
                                    if (sourcestream.Length - count > chunkSize) {
                                        bytesToTransfer = chunkSize;
                                    }
                                    else {
                                        bytesToTransfer = Convert.ToInt32(sourcestream.Length - count);
                                    }

                                    byteArr = new byte[bytesToTransfer];
                                    readedBytes = br.Read(byteArr, 0, bytesToTransfer);
                                    count += readedBytes;
                                }
                            }
                        }

                        if (filestr != null)
                            filestr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Passes Data to SimpleObjectClone in a separate list, then sets Data itself by wrapping
        /// the byte array in a MemoryStream. The stream uses the caller's array directly and cannot
        /// grow. A null Data array throws.
        /// </summary>
        public dtoOffSiteDocumentWithDataAsStream
            ConvertToExport(dtoOffSiteDocumentWithDataAsByteArray item) {
            dtoOffSiteDocumentWithDataAsStream result =
                new dtoOffSiteDocumentWithDataAsStream();
            result = ReflectionHelper.SimpleObjectClone<dtoOffSiteDocumentWithDataAsStream,
                dtoOffSiteDocumentWithDataAsByteArray>(item, result,
                new List<PropertyInfo>
                    {ReflectionHelper.GetPropertyInfoFromExpression<dtoOffSiteDocumentWithDataAsByteArray, byte[]>(x => x.Data)});
            result.Data = new MemoryStream(item.Data, 0, item.Data.Length);
            return result;
        }

        /// <summary>
        /// Here the stream object itself is passed on, so the source and the result share one
        /// stream and its position.
        /// </summary>
        public dtoOffSiteDocumentWithDataAsStream
            ConvertToExport(dtoOffSiteDocumentWithDataAsStream item) {
            dtoOffSiteDocumentWithDataAsStream result =
                new dtoOffSiteDocumentWithDataAsStream();
            result = ReflectionHelper.SimpleObjectClone<dtoOffSiteDocumentWithDataAsStream,
                dtoOffSiteDocumentWithDataAsStream>(item, result,
                new List<PropertyInfo>
                    {ReflectionHelper.GetPropertyInfoFromExpression<dtoOffSiteDocumentWithDataAsStream, Stream>(x => x.Data)});
            result.Data = item.Data;
            return result;
        }

        /// <summary>
        /// Opens the file named by Data and hands out the reader's underlying stream. The caller
        /// must dispose that stream. If the file does not exist, Data is not assigned here.
        /// </summary>
        public dtoOffSiteDocumentWithDataAsStream ConvertToExport(dtoOffSiteDocumentWithDataAsFile item) {
            dtoOffSiteDocumentWithDataAsStream result =
                new dtoOffSiteDocumentWithDataAsStream();
            result = ReflectionHelper.SimpleObjectClone<dtoOffSiteDocumentWithDataAsStream,
                dtoOffSiteDocumentWithDataAsFile>(item, result,
                new List<PropertyInfo>
                    {ReflectionHelper.GetPropertyInfoFromExpression<dtoOffSiteDocumentWithDataAsFile, string>(x => x.Data)});
            if (File.Exists(item.Data)) {
                StreamReader reader = new StreamReader(item.Data);
                result.Data = reader.BaseStream;
            }

            return result;
        }

        /// <summary>
        /// Pairs each matching record with the store file whose name equals its Id, ignoring case.
        /// Each file is opened read-only with FileShare.ReadWrite so other writers are not blocked.
        /// The caller owns and must dispose every returned stream. Records with no file are left
        /// out.
        /// </summary>
        public List<dtoOffSiteDocumentWithDataAsStream>
            GetFilesFromLocalStore(dtoOffSiteDocumentMetaData documentData) {
            dtoOffSiteDocumentWithDataAsStream item;
            List<dtoOffSiteDocumentWithDataAsStream> result =
                new List<dtoOffSiteDocumentWithDataAsStream>();
            List<dtoOffSiteDocumentMetaData> existentDocuments = this.GetDocumentMetaData(documentData);
            List<FileInfo> fileInfos = this.GetFileLocationsFromLocalStore(documentData);
            foreach (var content in existentDocuments) {
                foreach (var val in fileInfos) {
                    if (!string.Equals(val.Name, content.Id, StringComparison.OrdinalIgnoreCase)) {
                        continue;
                    }

                    item = new dtoOffSiteDocumentWithDataAsStream();
                    // Copies the metadata onto the new DTO. Data is then set to the opened file.
                    item = ReflectionHelper.SimpleObjectClone<dtoOffSiteDocumentWithDataAsStream, dtoOffSiteDocumentMetaData>(content, item);
                    Stream contentStream = new FileStream(val.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    item.Data = contentStream;
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps a record Id to a path in the store and rejects any Id that would leave the store.
        /// For example, with store "C:\docs" and Id "..\x", the full path is "C:\x". That does not
        /// start with "C:\docs\", so the call throws. An absolute Id is rejected the same way,
        /// because Path.Combine returns it unchanged.
        /// </summary>
        private FileInfo TransformIdToFile(string id) {
            string store = this.m_contractService.GetOffSiteSettings().GalvotorDocumentStore.Value;
            if (store != null) {
                string baseDirectory = Path.GetFullPath(Path.Combine(store, "."));
                // Adding the trailing separator stops a sibling folder such as "C:\docs2" from
                // passing the prefix check for "C:\docs".
                string prefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
                    ? baseDirectory
                    : baseDirectory + Path.DirectorySeparatorChar;
                FileInfo file = new FileInfo(Path.Combine(store, id));
                if (!file.FullName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
                    throw new Exception("document id does not resolve to a file inside the local document store");
                }

                return file;
            }
            else
            {
                // A null store setting means there is nowhere to put files, so the write is
                // refused.
                throw new Exception("we don't own the local document store");
            }
        }

        /// <summary>
        /// A null record (no metadata result) skips the write. A null content array throws when the
        /// MemoryStream is built.
        /// </summary>
        private void InternalInsertMemoryDocument(dtoOffSiteDocumentMetaData data, byte[] content)
        {
            if (data != null)
            {
                MemoryStream stream = new MemoryStream(content, 0, content.Length);
                this.InternalInsertStreamDocument(stream, this.TransformIdToFile(data.Id));
            }
        }

        private void InternalInsertStreamDocument(dtoOffSiteDocumentMetaData data, Stream stream)
        {
            if (data != null)
            {
                this.InternalInsertStreamDocument(stream, this.TransformIdToFile(data.Id));
            }
        }

        /// <summary>
        /// If the source file is missing, nothing is written and no error is raised. The record
        /// stays without content.
        /// </summary>
        private void InternalInsertLocalDocument(dtoOffSiteDocumentMetaData data, string filePath)
        {
            if (data != null && File.Exists(filePath))
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    this.InternalInsertStreamDocument(reader.BaseStream, this.TransformIdToFile(data.Id));
                }
            }
        }

        /// <summary>
        /// The record comes first because the file is named after its Id. If the content write then
        /// throws, the record is already saved.
        /// </summary>
        public dtoOffSiteDocumentMetaData
            InsertDocument(dtoOffSiteDocumentWithDataAsByteArray documentData) {
                var result = this.InsertDocumentMetaData(documentData);
                this.InternalInsertMemoryDocument(result, documentData.Data);

                return result;
        }

        public dtoOffSiteDocumentMetaData
            InsertDocument(dtoOffSiteDocumentWithDataAsStream documentData) {
            var result = this.InsertDocumentMetaData(documentData);
            this.InternalInsertStreamDocument(result, documentData.Data);

            return result;
        }

        public dtoOffSiteDocumentMetaData
            InsertDocument(dtoOffSiteDocumentWithDataAsFile documentData) {
            var result = this.InsertDocumentMetaData(documentData);
            this.InternalInsertLocalDocument(result, documentData.Data);

            return result;
        }

        /// <summary>
        /// Same order as InsertDocument, but it goes through the update-preferring metadata path.
        /// An existing file for the reused Id is overwritten.
        /// </summary>
        public dtoOffSiteDocumentMetaData
            InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsByteArray documentData) {
            var result = this.InsertOrUpdateDocumentMetaData(documentData);
            this.InternalInsertMemoryDocument(result, documentData.Data);

            return result;
        }

        public dtoOffSiteDocumentMetaData
            InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsStream documentData) {
            var result = this.InsertOrUpdateDocumentMetaData(documentData);
            this.InternalInsertStreamDocument(result, documentData.Data);

            return result;
        }

        public dtoOffSiteDocumentMetaData
            InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsFile documentData) {
            var result = this.InsertOrUpdateDocumentMetaData(documentData);
            this.InternalInsertLocalDocument(result, documentData.Data);

            return result;
        }

        /// <summary>
        /// Soft-deletes every match by setting IsDeleted, all in one batch update. Files are left
        /// untouched. Because GetDocumentMetaData adds the record named by Id, that record is
        /// included even when it is already marked deleted.
        /// </summary>
        public List<dtoOffSiteDocumentMetaData>
            MarkMetaDataAsDeleted(dtoOffSiteDocumentMetaData documentData) {
            List<dtoOffSiteDocumentMetaData> documentsToDelete =
                this.GetDocumentMetaData(documentData);
            List<galvotor.OffSite.Objects.OffSite.OffSiteDocument> toDelete =
                new List<galvotor.OffSite.Objects.OffSite.OffSiteDocument>();
            foreach (var val in documentsToDelete) {
                // Each entity is loaded again by Id in a fresh session so the batch update works
                // on database objects.
                galvotor.OffSite.Objects.OffSite.OffSiteDocument document = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                    where item.Id == val.Id
                    select item).FirstOrDefault();
                document.IsDeleted = true;
                toDelete.Add(document);
            }

            this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).UpdateEntities(toDelete);
            List<dtoOffSiteDocumentMetaData> result =
                new List<dtoOffSiteDocumentMetaData>();
            foreach (var val in toDelete) {
                result.Add(this.ConvertToDto(val));
            }

            return result;
        }

        /// <summary>
        /// Hard-deletes the matching rows and leaves their files in the store. A row that
        /// disappeared between the query and the reload is skipped.
        /// </summary>
        public List<dtoOffSiteDocumentMetaData>
            DeleteMetaData(dtoOffSiteDocumentMetaData documentData) {
            List<dtoOffSiteDocumentMetaData> documentsToDelete =
                this.GetDocumentMetaData(documentData);
            List<galvotor.OffSite.Objects.OffSite.OffSiteDocument> toDelete =
                new List<galvotor.OffSite.Objects.OffSite.OffSiteDocument>();
            foreach (var val in documentsToDelete) {
                galvotor.OffSite.Objects.OffSite.OffSiteDocument document = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                    where item.Id == val.Id
                    select item).FirstOrDefault();
                if (document != null) {
                    toDelete.Add(document);
                }
            }

            this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).DeleteEntities(toDelete);

            List<dtoOffSiteDocumentMetaData> result =
                new List<dtoOffSiteDocumentMetaData>();
            foreach (var val in toDelete) {
                result.Add(this.ConvertToDto(val));
            }

            return result;
        }

        /// <summary>
        /// Hard-deletes the matching rows and, when the store is owned here, their files. Rows are
        /// removed even when the files are kept.
        /// </summary>
        public List<dtoOffSiteDocumentMetaData>
            DeleteMetaDataAndFiles(dtoOffSiteDocumentMetaData documentData) {
            List<dtoOffSiteDocumentMetaData> documentsToDelete =
                this.GetDocumentMetaData(documentData);
            // File locations are taken from the metadata query, so they must be collected before
            // the rows are deleted. After that, the query would no longer find them.
            List<FileInfo> filesToDelete = this.GetFileLocationsFromLocalStore(documentData);
            List<galvotor.OffSite.Objects.OffSite.OffSiteDocument> toDelete =
                new List<galvotor.OffSite.Objects.OffSite.OffSiteDocument>();
            foreach (var val in documentsToDelete) {
                galvotor.OffSite.Objects.OffSite.OffSiteDocument document = (from item in this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).GetTable<galvotor.OffSite.Objects.OffSite.OffSiteDocument>()
                    where item.Id == val.Id
                    select item).FirstOrDefault();
                if (document != null) {
                    toDelete.Add(document);
                }
            }

            this.m_contractService.ContractDatabase.Session(new OrmTypeInfoMapping(this.m_contractService.OrmTypeInfoContainer), new OrmTypeEntityPolicy(this.m_contractService.OrmTypeInfoContainer)).DeleteEntities(toDelete);

            List<dtoOffSiteDocumentMetaData> result =
                new List<dtoOffSiteDocumentMetaData>();
            foreach (var val in toDelete) {
                result.Add(this.ConvertToDto(val));
            }

            // Files are removed only when the store is owned here. The deleted rows are reported
            // either way.
            if (this.m_contractService.GetOffSiteSettings().StoreOwnedByGalvoTor.Value) {
                foreach (var val in filesToDelete) {
                    val.Delete();
                }
            }

            return result;
        }

        /// <summary>
        /// Uses each matching record's Id as a file name pattern in the top level of the store
        /// directory, so wildcard characters in an Id would match more files. A blank store
        /// setting, or a missing directory, gives an empty list. It does not check
        /// StoreOwnedByGalvoTor.
        /// </summary>
        public List<FileInfo> GetFileLocationsFromLocalStore(dtoOffSiteDocumentMetaData documentData) {
            List<FileInfo> result = new List<FileInfo>();
            List<dtoOffSiteDocumentMetaData> existentDocuments = this.GetDocumentMetaData(documentData);

            if (!string.IsNullOrWhiteSpace(this.m_contractService.GetOffSiteSettings().GalvotorDocumentStore.Value)) {
                DirectoryInfo directory = new DirectoryInfo(this.m_contractService.GetOffSiteSettings().GalvotorDocumentStore.Value);
                if (directory.Exists) {
                    foreach (var val in existentDocuments) {
                        result.AddRange(directory.GetFiles(val.Id, SearchOption.TopDirectoryOnly));
                    }
                }
            }

            return result;
        }
    }
}
