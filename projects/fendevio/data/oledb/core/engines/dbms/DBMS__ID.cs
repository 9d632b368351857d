/*
 * Names the database engines that DBMS__Initializer recognizes. They are held as readonly strings
 * and matched against the DBMS name the data source reports, using an ordinal, case-insensitive
 * comparison, so differences in letter case do not matter.
 */
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
namespace fendevio.data.oledb.core.engines.dbms
{
   internal
   static
   class DBMS__ID
   {
      public
      static
      readonly
      string
      Unknown=@"Unknown";
      
      
      public
      static
      readonly
      string
      Firebird=@"Firebird";
      
      
      public
      static
      readonly
      string
      InterBase=@"InterBase";
      
      
      public
      static
      readonly
      string
      Yaffil=@"Yaffil";
   } //class DBMS__ID
} //namespace
