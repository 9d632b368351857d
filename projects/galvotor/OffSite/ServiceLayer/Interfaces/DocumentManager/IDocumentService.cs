/*
 * Stores, finds, deletes and converts documents described by dtoOffSiteDocumentMetaData, with
 * overloads for data supplied as a byte array, a file or a stream. Lookup and delete members take
 * one metadata object and return a list, so a single call may yield zero, one or several entries.
 * Every ConvertToExport overload returns the stream form, so exported documents share one shape
 * whatever their input.
 */
using System.Collections.Generic;
using System.IO;
using galvotor.OffSite.Objects.DataTransfer;

namespace galvotor.OffSite.ServiceLayer.Interfaces.DocumentManager
{
    public interface IDocumentService
    {
        List<dtoOffSiteDocumentMetaData> DeleteMetaData(dtoOffSiteDocumentMetaData documentData);

        List<dtoOffSiteDocumentMetaData> DeleteMetaDataAndFiles(dtoOffSiteDocumentMetaData documentData);

        List<dtoOffSiteDocumentMetaData> GetDocumentMetaData(dtoOffSiteDocumentMetaData documentData);

        /// <summary>
        /// Returns FileInfo locations, while GetFilesFromLocalStore returns the contents as streams
        /// for the same metadata input.
        /// </summary>
        List<FileInfo> GetFileLocationsFromLocalStore(dtoOffSiteDocumentMetaData documentData);

        dtoOffSiteDocumentMetaData InsertDocument(dtoOffSiteDocumentWithDataAsByteArray documentData);

        dtoOffSiteDocumentMetaData InsertDocument(dtoOffSiteDocumentWithDataAsFile documentData);

        dtoOffSiteDocumentMetaData InsertDocument(dtoOffSiteDocumentWithDataAsStream documentData);

        /// <summary>
        /// The metadata-only insert and insert-or-update forms take and return the metadata type,
        /// with no file data attached.
        /// </summary>
        dtoOffSiteDocumentMetaData InsertDocumentMetaData(dtoOffSiteDocumentMetaData documentData);

        dtoOffSiteDocumentMetaData InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsByteArray documentData);

        dtoOffSiteDocumentMetaData InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsFile documentData);

        dtoOffSiteDocumentMetaData InsertOrUpdateDocument(dtoOffSiteDocumentWithDataAsStream documentData);

        dtoOffSiteDocumentMetaData InsertOrUpdateDocumentMetaData(dtoOffSiteDocumentMetaData documentData);

        List<dtoOffSiteDocumentMetaData> MarkMetaDataAsDeleted(dtoOffSiteDocumentMetaData documentData);

        List<dtoOffSiteDocumentWithDataAsStream> GetFilesFromLocalStore(dtoOffSiteDocumentMetaData documentData);

        dtoOffSiteDocumentWithDataAsStream ConvertToExport(dtoOffSiteDocumentWithDataAsByteArray item);
        dtoOffSiteDocumentWithDataAsStream ConvertToExport(dtoOffSiteDocumentWithDataAsStream item);

        dtoOffSiteDocumentWithDataAsStream ConvertToExport(dtoOffSiteDocumentWithDataAsFile item);
    }
}
