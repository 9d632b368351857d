/*
 * Holds constants shared by the provider's initializer, its parameter name builder and its schema
 * row filler.
 */
using System;
using System.Data.OleDb;
using System.Data.Common;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using fendevio.lib.structure;
using fendevio.lib.oledb;
using fendevio.data.oledb.structure;
using fendevio.lib.structure;
namespace fendevio.data.oledb.core.engines.oledb.ibprovider
{
   internal
   static
   class IBP__Const
   {
      /// <summary>
      /// The lowest provider version IBP__Initializer accepts; older versions fail during
      /// connection setup.
      /// </summary>
      public
      static
      readonly
      fendevio.lib.structure.Version
      MinimumSupportProviderVersion=new fendevio.lib.structure.Version(
                                   5,
                                   23,
                                   0,
                               36396
      );
      /// <summary>
      /// The unanchored form of the name pattern, embedded inside the larger marker patterns of the
      /// schema row.
      /// </summary>
      public
      const
      string
      c_cmd_named_param_pattern=@"[a-zA-Z_][a-zA-Z_0-9$]*";
      
      /// <summary>
      /// The anchored form of the same pattern, used with Regex.IsMatch to validate whole names and
      /// also reported as the name pattern.
      /// </summary>
      public
      const
      string
      c_cmd_named_param_pattern__complete=@"^([a-zA-Z_][a-zA-Z_0-9$]*)$";
      
      /// <summary>
      /// Reported in the schema row as the maximum parameter name length.
      /// </summary>
      public
      const
      int
      c_cmd_named_param_maxLen=128;
   } //class IBP__Const
} //namespace
