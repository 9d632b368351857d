using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using galvotor.Library.BaseObjects;
using galvotor.Library.DataReaders.Xml.Generic.Interfaces;
using galvotor.Library.Logging;
using Newtonsoft.Json;

namespace galvotor.Library.DataReaders.Xml.Generic
{
  /// <summary>
  /// In this Base-Version of the XmlDataReader, the Datasource is given as a single file e.g. an Xml-File
  /// </summary>
  public partial class XmlDocumentDataReader : IDataReader
  {
    private XmlFileDefinition _XmlSource;
    private XmlFileDefinition _XmlFileDefinition;
    private XmlDocument document;
    private XmlNodeList records;
    private XmlNode currentRecord;
    private int recordNumberCounter;
    private int reallyProcessedRecordNumberCounter;
    private DataTable _SchemaTable;
    private bool _ReaderInitialized;
    /// <summary>
    /// Upper limit of rows returned by Read; null reads all records.
    /// </summary>
    public int? MaxRows { get; set; }

    /// <summary>
    /// The reader cannot be used until InitXmlDocumentDataReader has been called; until then the
    /// definition and the schema are null.
    /// </summary>
    public XmlDocumentDataReader()
    {
    }

    /// <summary>
    /// Builds the schema at once but defers loading the document until the first Read.
    /// </summary>
    public void InitXmlDocumentDataReader(XmlFileDefinition source)
    {
      _XmlSource = source;
      _SchemaTable = CreateSchemaTable();
      _ReaderInitialized = false;
    }
    /// <summary>
    /// Reads from the current record only; calling it before a successful Read fails for the
    /// record-relative path types, because currentRecord is null.
    /// </summary>
    public object GetValue(int i)
    {
      XmlFieldDefinition fieldDef = _XmlSource.Fields[i];
      return GetValue(null, fieldDef);
    }

    /// <summary>
    /// If a specific Xml-DocumentNode, that contains data is given for inputNode, the data is taken from there, and no other xpath is required ever.
    /// This node functions like a resultset row basically, which is, in Xml-Terms a single xml-node..
    /// </summary>
    /// <param name="inputNode"></param>
    /// <param name="fieldDef"></param>
    /// <returns></returns>
    private object GetValue(XmlNode inputNode, XmlFieldDefinition fieldDef)
    {
      object value = null;
      var sourcePathType = fieldDef.SourcePathType;
      switch (sourcePathType)
      {
        // Returns the whole document's markup for every row, no matter which record is current.
        case XmlFieldDefinition.XmlFieldPathTypeEnum.DocumentOuterXml:
          return document.OuterXml;
        case XmlFieldDefinition.XmlFieldPathTypeEnum.RecordOuterXml:
          return currentRecord.OuterXml;
        // Ordinary slash-path lookup after '^' is turned into '_', e.g. "a^b/c" becomes "a_b/c".
        case XmlFieldDefinition.XmlFieldPathTypeEnum.XpathJsonConvertedForAbasXml:
          // The only difference for this type is that the elements "^" get replaced as "_"
          inputNode = this.getNode(currentRecord, fieldDef.SourceXPath.Replace('^', '_'));
          break;
        case XmlFieldDefinition.XmlFieldPathTypeEnum.Xpath:
          inputNode = this.getNode(currentRecord, fieldDef.SourceXPath);
          break;
        case XmlFieldDefinition.XmlFieldPathTypeEnum.RealXPath:
          // Unlike Xpath, this uses the full XPath engine of System.Xml relative to the record, so
          // predicates and axes work here.
          inputNode = currentRecord.SelectSingleNode(fieldDef.SourceXPath);
          break;
        // Expected form is "parent[name='value']/rest" or "parent[name!='value']/rest"; the path
        // needs exactly one bracket pair and one '='.
        case XmlFieldDefinition.XmlFieldPathTypeEnum.ArrayElementByCriteria:
          // Here we must deal with XPaths that look like this:
          // "mitbestimmung/drittestelle[newelement!=null()]/dritteartid"
          // or like this
          // "id=['"49RIH3DVOYSJI0315"']/id"
          /* We must split this into 3 parts
           * 1. The part before the criteria (mitbestimmung\drittestelle in first example,  
           *    or just empty in the 2.nd Example, where the elements to check are directly at the root of the xml document)
           * 
           * 2.The part of the criteria within the []-Brackets (newelement!=null() or id=['"49RIH3DVOYSJI0315"'] )
           *
           * 3.The part after the criteria (dritteartid or id second example
           *
           * Here 1. and 3. are quite simple since these are simple elements paths, the main difficulty is in "2." we need to split the string top seperate elementName, 
           * Value into two parts..
          */
          int startOfEndsArrayStuffInBrackets = fieldDef.SourceXPath.IndexOf("[");
          int endOfEndsArrayStuffInBrackets = fieldDef.SourceXPath.IndexOf("]");


          // For "p/q[id='7']/x", '[' is at 3 and ']' at 10, so count is 6 and the criteria are
          // "id='7'".
          int count = endOfEndsArrayStuffInBrackets - startOfEndsArrayStuffInBrackets - 1;
          var criteria = fieldDef.SourceXPath.Substring(startOfEndsArrayStuffInBrackets + 1, count);

          var elementName = criteria.Split('=')[0];
          // "name!=value" matches the first child whose element differs from the value.
          var notEqual = elementName.EndsWith("!");
          elementName = elementName.TrimEnd('!');
          // remove quotes that may be currently around it!
          var elementValue = criteria.Split('=')[1];
          // Removes the first and last character, so the value must be wrapped in one quote on
          // each side; "'7'" becomes "7". null() stands for a missing element.
          elementValue = elementValue == "null()" ? null : elementValue.Substring(1, elementValue.Length - 2);

          string path1 = fieldDef.SourceXPath.Substring(0, startOfEndsArrayStuffInBrackets);
          // Skips the ']' and the following '/', so for the example path2 is "x"; a path ending
          // right after ']' makes the length negative and throws.
          string path2 = fieldDef.SourceXPath.Substring(endOfEndsArrayStuffInBrackets + 1 + 1, fieldDef.SourceXPath.Length - endOfEndsArrayStuffInBrackets - 1 - 1);

          XmlNode targetNode = getNode(currentRecord, path1);
          if (targetNode != null)
          {
            // Only the first child whose criteria element matches is used.
            foreach (var element in targetNode.ChildNodes)
            {
              XmlNode thisElementNameNode = getNode((XmlNode)element, elementName);
              if (((thisElementNameNode == null ? null : thisElementNameNode.InnerText) == elementValue) != notEqual)
              {
                // If we're here, this element seems to contain the element we look for..
                inputNode = getNode((XmlNode)element, path2);
                break;
              }
            }

          }

          break;
        default:
          throw new NotImplementedException(string.Format("Sourcepath Type not implemented: {0}!", fieldDef.SourcePathType));
      }


      // A path that is not found gives null, which IsDBNull and GetValues treat as a database
      // null.
      if (inputNode == null)
      {
        value = null;
      }
      else
      {
        if (fieldDef.XmlValueConverter == null)
        {
          value = inputNode.InnerText;
        }
        else
        {
          value = fieldDef.XmlValueConverter.GetValue(inputNode);
        }
      }
      return value;
    }

    public object GetValueByName(string name)
    {
      return GetValue(GetOrdinal(name));
    }

    /// <summary>
    /// Null columns keep whatever the caller already had in values; the array must have at least
    /// FieldCount slots. Each value is read twice, once for the null check and once to copy it.
    /// </summary>
    public int GetValues(object[] values)
    {
      for (int i = 0; i < this.FieldCount; i++)
      {
        if (!this.IsDBNull(i))
        {
          values[i] = this.GetValue(i);
        }
      }
      return this.FieldCount;
    }

    /// <summary>
    /// Builds the name used for the backup copy of a downloaded file.
    /// </summary>
    /// <returns></returns>
    public virtual string DownloadFileBackupFileName()
    {
      // DateTime.Now is formatted with the current culture, so the name may contain ':' or '/';
      // CreateDownloadedFileBackup replaces these with '_'.
      return string.Format("{0}-{1}", _XmlSource.SourceFile, DateTime.Now);
    }
    /// <summary>
    /// Subclasses that fetch files override this together with NeedsDownloading; returning true
    /// means SourceFile now holds a new document.
    /// </summary>
    public virtual bool DownloadFile()
    {
      return false;
    }
    public virtual bool NeedsDownloading { get { return false; } }
    bool IDataReader.Read()
    {
      return Read();

    }
    /// <summary>
    /// The first call loads the document and makes record 0 current; later calls move forward by
    /// one. Documents are loaded again only when a download is needed.
    /// </summary>
    private bool Read()
    {
      bool canRead = false;
      bool maxRowsReached = false;
      // Backups depend on EnableSaveCopyDownloadFiles; the name of this variable has nothing to do
      // with record name matching.
      bool recordNameMatching = _XmlSource.EnableSaveCopyDownloadFiles;
      bool skipRecord;
      do
      {
      skipRecord = false;

      if (_ReaderInitialized == false)
      {
        if (this.NeedsDownloading == true)
        {
          // Download the required file, and convert it as file
          if (this.DownloadFile() == true)
          {
            if (recordNameMatching)
            {
              CreateDownloadedFileBackup();
            }
            // Convert downloaded document into Xml Structure to read it from
            this.Initialize();
          }
          else
          {
            throw new System.Exception("Download-XmlReader could not download requested file!");
          }
        }
        else
        {
          this.Initialize();
        }
      }
      else
      {
        // With MaxRows = 3 the counter is 0, 1, 2 on the first three rows, so the fourth call sees
        // 2 + 1 >= 3 and stops.
        if (MaxRows.HasValue && reallyProcessedRecordNumberCounter + 1 >= MaxRows)
        {
          maxRowsReached = true;
        }
        else
        {
          // trying to read subsequent stuff
          recordNumberCounter++;
          reallyProcessedRecordNumberCounter++;
          // Moves to the next downloaded document only after every record of the current one has
          // been used; Initialize then resets the index to 0.
          if (recordNumberCounter >= records.Count && NeedsDownloading && DownloadFile())
          {
            // All records of the current document are read and a further download was possible,
            // so save a timestamped copy of the downloaded file
            if (recordNameMatching)
            {
              CreateDownloadedFileBackup();
            }
            // Convert "subsequent" document into Xml-Structure to read it from
            this.Initialize();
          }
        }
      }
      // records is null when the search path could not be resolved, so the reader then
      // reports no rows instead of throwing.
      if (!maxRowsReached && records != null && recordNumberCounter < records.Count)
      {
        if (records != null && recordNumberCounter < records.Count)
        {
          this.currentRecord = records[recordNumberCounter];
          // A skipped record does not count towards MaxRows; the loop moves on to the next
          // record.
          if (_XmlSource.RecordNameMatchRequired && currentRecord.Name != _XmlSource.RecordNameMatchRequiredValue)
          {
            // Continue with the next record, so it does not count..
            reallyProcessedRecordNumberCounter--;
            skipRecord = true;
            continue;
          }
          // Only In this case, where we have a row, we for sure return true..
          canRead = true;
        }
      }
      } while (skipRecord);
      if (canRead)
      {
        Logger.Instance.Debug("Record (" + this.recordNumberCounter + ")");
        ManageProgress.SetCurrentAction("Record (" + this.recordNumberCounter + ")");
      }
      else
      {
        Logger.Instance.Debug("Last Rowindex reached..");
        ManageProgress.SetCurrentAction("Last Rowindex reached..");
      }
      return canRead;
    }
    /// <summary>
    /// Saves a timestamped backup copy of the downloaded file next to it
    /// </summary>
    private void CreateDownloadedFileBackup()
    {
      try
      {
        var downloadedFileBackupFileName = DownloadFileBackupFileName();
        downloadedFileBackupFileName = ReplaceInvalidChars(downloadedFileBackupFileName, '_');
        Logger.Instance.Debug("Save downloaded file as " + downloadedFileBackupFileName);
        ManageProgress.SetCurrentAction("Save downloaded file as " + downloadedFileBackupFileName);
        var fileInfo = new FileInfo(_XmlSource.SourceFile);

        // Keeps the first 40 and the last 10 characters, so a 60-character name becomes 53
        // characters.
        if (downloadedFileBackupFileName.Length > 50)
        {
          downloadedFileBackupFileName = downloadedFileBackupFileName.Substring(0, 40) + "~~~" + downloadedFileBackupFileName.Substring(downloadedFileBackupFileName.Length - 10, 10);
        }

        // Copy name: the source path, the time, the shortened name in parentheses, then the
        // extension; characters of the culture-formatted time that are not allowed in a file
        // name are replaced with '_'.
        string destinationBackupName = string.Format("{0} - {1} ({2}){3}", Path.Combine(fileInfo.Directory.FullName, fileInfo.Name),
            ReplaceInvalidChars(DateTime.Now.ToString(), '_'), downloadedFileBackupFileName.TrimEnd('.'), fileInfo.Extension);
        // File.Copy does not overwrite, so two backups with the same timestamp make the second
        // copy throw.
        File.Copy(_XmlSource.SourceFile, destinationBackupName);
        if (_XmlSource.FileType == XmlFileDefinition.XmlFileTypeEnum.BlobData_Base64 && _XmlSource.EnableSaveCopyOfBase64BlobDataAsPdf)
        {

          // Decodes the whole source file as base64; whitespace or invalid characters throw
          // FormatException.
          File.WriteAllBytes(destinationBackupName + ".pdf", Convert.FromBase64String(File.ReadAllText(_XmlSource.SourceFile)));
        }
      }
      catch (Exception)
      {

        throw;
      }
      finally
      {
        Logger.Instance.Debug("Finished Saving downloaded file to disk..");
        ManageProgress.SetCurrentAction("Finished Saving downloaded file to disk..");
      }
    }

    /// <summary>
    /// Replaces every character that is not allowed in a file name, including path separators, so
    /// the result is a single name segment.
    /// </summary>
    private string ReplaceInvalidChars(string originalString, char replacement)
    {
      var invalidChars =
          new HashSet<char>(Path.GetInvalidFileNameChars());
      return new string(originalString.Select(
                                                     x => invalidChars.Contains(x) ? replacement : x).ToArray());
    }

    /// <summary>
    /// Replaces the current document; the record index always starts again at 0 and the records
    /// come from SearchPathList.
    /// </summary>
    private void Initialize()
    {
      Logger.Instance.Debug("Reading Document..");
      ManageProgress.SetCurrentAction("Reading Document..");
      this.document = new XmlDocument();
      switch (_XmlSource.FileType)
      {
        case XmlFileDefinition.XmlFileTypeEnum.Xml:
          document.Load(_XmlSource.SourceFile);
          break;
        case XmlFileDefinition.XmlFileTypeEnum.XmlJson:
          // Convert the given Json Contents to Xml, every array element becomes a record below the root element
          string deserializeRootElement = XmlFileDefinition.XmlNodeName_list;
          string innerXml = XmlFileDefinition.XmlNodeName_object;
          StreamReader reader = new StreamReader(_XmlSource.SourceFile);
          string jsonString;
          try
          {
            jsonString = reader.ReadToEnd();
          }
          finally
          {
            reader.Dispose();
          }
          // Wraps the JSON as {"object":[ ... ]}, so an input such as {"a":1},{"a":2} gives two
          // object records under list.
          document = JsonConvert.DeserializeXmlNode("{\"" + innerXml + "\":[" + jsonString + "]}", deserializeRootElement);
          if (_XmlSource.EnableSaveCopyDownloadFiles)
          {
            // The name uses the culture-formatted time, with characters that are not allowed in
            // file names replaced with '_'.
            document.Save(_XmlSource.SourceFile + $"-{ReplaceInvalidChars(DateTime.Now.ToString(), '_')}");
          }
          break;
        case XmlFileDefinition.XmlFileTypeEnum.BlobData_Base64:
          // Insert the whole teext as single blobdata_base64 thing
          var doc = new XmlDocument();
          var rootElement = doc.CreateElement(XmlFileDefinition.XmlNodeName_list);
          var listElement = doc.CreateElement(XmlFileDefinition.XmlNodeName_object);
          var elementBlobData = doc.CreateElement(XmlFileDefinition.XmlNodeName_BlobData_Base64);
          listElement.AppendChild(elementBlobData);
          rootElement.AppendChild(listElement);
          doc.AppendChild(rootElement);
          // Now read Data and insert it
          StreamReader sr = new StreamReader(_XmlSource.SourceFile);
          string base64EncodedData;
          try
          {
            base64EncodedData = sr.ReadToEnd();
            // These bytes are never used; only the text is stored in the element.
            byte[] bytes = new byte[base64EncodedData.Length];
            System.Buffer.BlockCopy(base64EncodedData.ToCharArray(), 0, bytes, 0, bytes.Length);
            elementBlobData.InnerText = base64EncodedData;
          }
          finally
          {
            sr.Dispose();

          }

          this.document = doc;
          break;
      }

      try
      {
        // Records are the child nodes of the node at SearchPathList, so text and comment nodes
        // count as records as well.
        records = getNodeList(document, _XmlSource.SearchPathList);
        this._ReaderInitialized = true;
        recordNumberCounter = 0;
      }
      catch (Exception)
      {
        Logger.Instance.Info("Node search did not return resultset requiring earlier cancel.");
        records = null;
      }
      // Also resets the index when the record search failed.
      recordNumberCounter = 0;
    }


    /// <summary>
    /// Returns null when any segment of the path is missing.
    /// </summary>
    private XmlNode getNode(XmlNode node, string xpath)
    {
      return (XmlNode)getXListOrXNode(node, xpath);
    }
    private XmlNodeList getNodeList(XmlNode node, string xpath)
    {
      return ((XmlNode)getXListOrXNode(node, xpath))?.ChildNodes;
    }
    /// <summary>
    /// Provides a simplified getter for xpath stuff allowing the client app the usage of one and the same method independent from the queried object type
    /// </summary>
    /// <param name="node"></param>
    /// <param name="xpath"></param>
    /// <returns></returns>
    private object getXListOrXNode(XmlNode node, string xpath)
    {
      // Path segments are exact node names, with no predicates or wildcards; an empty xpath gives
      // one empty segment, which matches no node.
      string[] pathElements = xpath.Split('/');
      // first of all we must find the real parent..
      int currentPathElementIndex = 0;
      XmlNode retVal = null;
      int pathElementCount = pathElements.Count();
      currentPathElementIndex = 0;
      XmlNode currentParentNode = node;
      foreach (string currentElementName in pathElements)
      {
        currentPathElementIndex++;
        if (currentPathElementIndex == pathElementCount)
        {
          // Hint: This might still be an attribute, so we need to check this..
          if (currentElementName.StartsWith("@"))
          {
            // take stuff from current XmlNode != Null
            retVal = currentParentNode.Attributes.GetNamedItem(currentElementName.Remove(0, 1));
          }
          else
          {
            XmlNode targetNode = getChildNodeByNodeName(currentParentNode.ChildNodes, currentElementName);
            if (targetNode != null)
            {
              retVal = targetNode;
            }
          }
        }
        else
        {
          // A missing intermediate segment stops the walk, and the result stays null.
          XmlNode targetNode = getChildNodeByNodeName(currentParentNode.ChildNodes, currentElementName);
          if (targetNode == null)
          {
            // Exit if we entered a non-existing node..
            break;
          }
          currentParentNode = targetNode;

        }
      }
      return retVal;
    }
    /// <summary>
    /// Returns Value, which is null for element nodes; this only gives text for attribute-like
    /// nodes.
    /// </summary>
    private string getNodeValue(XmlNodeList node, string name)
    {
      string retVal = null;
      foreach (XmlNode item in node)
      {
        if (item.Name == name)
        {
          retVal = item.Value;
          break;
        }
      }
      return retVal;
    }
    /// <summary>
    /// Probably slow as a snail, but this is just to provide a very crude matching stuff
    /// </summary>
    /// <param name="nodelist"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    private XmlNode getChildNodeByNodeName(XmlNodeList nodelist, string name)
    {
      XmlNode retVal = null;
      foreach (XmlNode item in nodelist)
      {
        if (item.Name == name)
        {
          retVal = item;
          break;
        }
      }
      return retVal;
    }

  }
}
