/*
 * Builds a fixed set of three request samples for an XML web service, each pairing a request body
 * and an action name with an XmlFileDefinition that maps element paths to named output fields.
 * GetSamples stores the connection object, then calls the three private factories in a fixed order
 * and returns their results as a list. The factories share that stored connection object, and two
 * of them read it before setting up the command text. Each factory creates a new Sample and a new
 * definition on every call, so no instance is shared between calls.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Interfaces;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Library.DataReaders.Xml.Generic.Converters;

/// <summary>
/// The samples are fixed in code; the connection object passed to GetSamples is the only input that
/// can alter them, through a file suffix on the command text.
/// </summary>
internal sealed class SampleProvider : ISampleStoreBase
{
    /// <summary>
    /// Set by GetSamples and read by the factories; it may be null, in which case the factories add
    /// no file suffix.
    /// </summary>
    private XmlGenericConnectionObject _xmlGenericConnectionObject;
    private XmlNodeDecimalConverter _xmlNodeDecimalConverter;

    /// <summary>
    /// Each call replaces both fields, so the samples built reflect the connection object passed in
    /// this call. A null argument is accepted and gives samples without the file suffix.
    /// </summary>
    public List<Sample> GetSamples(XmlGenericConnectionObject pxmlGenericConnectionObject)
    {
        // Kept in a field instead of being passed as an argument, so this assignment has to happen
        // before any factory runs.
        _xmlGenericConnectionObject = pxmlGenericConnectionObject;
        _xmlNodeDecimalConverter = new XmlNodeDecimalConverter();

        // The list order is fixed: the RXOrderContMaterialMasterVarianten sample first, then
        // Extended, then Catalogo, matching the order in which the factories are called.
        return new List<Sample>()
        {
            GetSampleExtendedRXContMaterialMasterVarianten(),
            GetSampleExtended(),
            GetSampleCatalogo()
        };
    }

    #region >>> Sample factory <<<

    /// <summary>
    /// Builds the sample named Catalogo with a catalog request body and a search path of Catalog,
    /// then registers fifteen fields.
    /// </summary>
    private Sample GetSampleCatalogo()
    {
        Sample sample = new Sample();
        XmlFileDefinition xmlFileDefinition = new XmlFileDefinition();
        sample.XmlFileDefinition = xmlFileDefinition;
        if (_xmlGenericConnectionObject != null)
            sample.CommandText = sample.CommandText + "|File:" + _xmlGenericConnectionObject.File;
        sample.Name = "Catalogo";
        // The action name actRXRequestXML is shared with the Extended sample, while the
        // Description repeats the name of the RXOrderContMaterialMasterVarianten sample.
        sample.SoapAction = "actRXRequestXML";
        sample.Description = "RXOrderContMaterialMasterVarianten";
        // The request body asks for first-page and last-page properties and a visible catalog
        // selection; it is held as plain XML text in CommandText.
        sample.CommandText = "<RXRequest xmlns:wsdl=\"actRXRequestXML\" xmlns:http=\"http://schemas.xmlsoap.org/wsdl/http/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:mime=\"http://schemas.xmlsoap.org/wsdl/mime/\" xmlns:soap=\"http://schemas.xmlsoap.org/wsdl/soap/\" xmlns:tm=\"http://microsoft.com/wsdl/mime/textMatching/\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns=\"https://x/ProRIS/RX41/Structure/12.00\"><properties>first-page,last-page</properties><catalog><purpose>visible</purpose><contMaterialMasterDesign><ident><value>ProRIS</value></ident><selection><attributes><value>system</value><value>productsForProject</value></attributes></selection></contMaterialMasterDesign></catalog></RXRequest>";
        xmlFileDefinition.SearchPathList = "Catalog";

        // >> F E L D E R <<
        xmlFileDefinition.AddField("status//attrvalue/wert", "Verlag", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("status//attrvalue/wert", "Marke", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("mkval/l//txt/rows", "Überschrift", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("status//prodtyp//value", "ProdTypEinstufung", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("loc/val", "TxtVertriebskanal", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("ru", "NrIdentSachbegriff", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("ncatp//value", "PersonalCatalog", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("id//ident", "ArtIdent", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        // GültigVon, GültigBis and Feld14 use StringConverter; all other fields in this sample use
        // ToString_InvariantCulture.
        xmlFileDefinition.AddField("outp/from", "GültigVon", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("outp/to", "GültigBis", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("medtyp/name", "MediaArt", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("upr/kasped/txt", "Fussnote", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("mediaupdstat/mediauprlist/mediaupl/mediaentry/media/val", "Wert", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        // The feld14 and feld15 paths are single steps that match their field names apart from
        // case.
        xmlFileDefinition.AddField("feld14", "Feld14", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("feld15", "Feld15", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);


        return sample;
    }
    /// <summary>
    /// Builds the sample whose Name and SoapAction are both RXOrderContMaterialMasterVarianten,
    /// searching under outp/lmcval and registering six fields.
    /// </summary>
    private Sample GetSampleExtendedRXContMaterialMasterVarianten()
    {
        Sample sample = new Sample();
        XmlFileDefinition xmlFileDefinition = new XmlFileDefinition();
        sample.XmlFileDefinition = xmlFileDefinition;
        // The body requests extended attributes from the system library in merge mode and filters
        // the order material master by one attribute whose value is a space-separated list of six
        // numbers.
        sample.CommandText = "<RXRequest xmlns:wsdl=\"actRXRequestXML\" xmlns:http=\"http://schemas.xmlsoap.org/wsdl/http/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:mime=\"http://schemas.xmlsoap.org/wsdl/mime/\" xmlns:soap=\"http://schemas.xmlsoap.org/wsdl/soap/\" xmlns:tm=\"http://microsoft.com/wsdl/mime/textMatching/\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns=\"https://x/ProRIS/RX41/Structure/12.00\"><properties>first-page,last-page</properties><outp><iauti>1</iauti><caldts2>2</caldts2><libs><lib><source>system</source><attributes><value>extended</value></attributes><mergemode>yes</mergemode></lib></libs></outp><orderMaterialMaster><att><pname>issci_ldp_imp</pname><pval><value>203101 203103 203104 203105 203107 203108</value></pval></att></orderMaterialMaster></RXRequest>";
        // The suffix is appended after the body is assigned, so with a connection object the
        // command text ends in |File: followed by its File value; with null it stays plain XML.
        if (_xmlGenericConnectionObject != null)
            sample.CommandText = sample.CommandText + "|File:" + _xmlGenericConnectionObject.File;
        sample.Name = "RXOrderContMaterialMasterVarianten";
        sample.SoapAction = "RXOrderContMaterialMasterVarianten";
        sample.Description = "RXOrderContMaterialMasterVarianten";
        // Only this sample sets ImportAsText, and it sets it to false; the other two samples leave
        // it unset.
        xmlFileDefinition.ImportAsText = false;
        xmlFileDefinition.SearchPathList = "/Envelope/Body";
        xmlFileDefinition.SearchPathList = "outp/lmcval";

        // Six fields; some paths are shorter than in the other two samples, for example
        // ncatp/value here instead of ncatp//value, and prodtyp//value without the leading status
        // step.
        xmlFileDefinition.AddField("relval/srcct/org", "Verlag", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("idref/ident", "Marke", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("prodtyp//value", "ProdTypEinstufung", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("ncatp/value", "PersonalCatalog", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("outp/from", "GültigVon", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("upr/kasped/txt", "Fussnote", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);


        return sample;
    }
    /// <summary>
    /// Builds the sample named Extended with an empty RXRequest body and never reads the stored
    /// connection object, so its command text never gets a file suffix. Its field list is the
    /// Catalogo list with one extra Verlag field at the front.
    /// </summary>
    private Sample GetSampleExtended()
    {
        Sample sample = new Sample();
        XmlFileDefinition xmlFileDefinition = new XmlFileDefinition();
        sample.XmlFileDefinition = xmlFileDefinition;
        sample.SoapAction = "actRXRequestXML";
        sample.CommandText = "<RXRequest />";
        sample.Name = "Extended";
        sample.Description = "ExtendedRequest";
        // Uses /Envelope/Body as its search path, not the Catalog path used by the Catalogo
        // sample.
        xmlFileDefinition.SearchPathList = "/Envelope/Body";

        // >> F E L D E R <<
        xmlFileDefinition.AddField("relval/srcct/org", "Verlag", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("status//attrvalue/wert", "Verlag", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("status//attrvalue/wert", "Marke", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("mkval/l//txt/rows", "Überschrift", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("status//prodtyp//value", "ProdTypEinstufung", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("loc/val", "TxtVertriebskanal", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("ru", "NrIdentSachbegriff", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("ncatp//value", "PersonalCatalog", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("id//ident", "ArtIdent", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        // GültigVon, GültigBis and Feld14 use StringConverter, the same split between converters
        // as in Catalogo.
        xmlFileDefinition.AddField("outp/from", "GültigVon", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("outp/to", "GültigBis", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("medtyp/name", "MediaArt", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("upr/kasped/txt", "Fussnote", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("mediaupdstat/mediauprlist/mediaupl/mediaentry/media/val", "Wert", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("feld14", "Feld14", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.StringConverter, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);
        xmlFileDefinition.AddField("feld15", "Feld15", XmlFieldDefinition.XmlNodeValueConverterTypeEnum.ToString_InvariantCulture, XmlFieldDefinition.XmlFieldPathTypeEnum.RelativeChildsFirst);

        return sample;
    }
    #endregion

}
