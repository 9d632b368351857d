/*
 * Pairs a column ordinal with a setter delegate of the shape AssignReads returns. The interface
 * exposes the ordinal without the row type.
 */
using System;
using System.Data;

namespace galvotor.Library.Compilation.Helpers
{
	public interface IImportAssignmentCompilationHolder
	{
		int Ordinal { get; }
	}

	public class ImportAssignmentCompilationHolder<TR> : IImportAssignmentCompilationHolder
	{
		public int Ordinal { get; set; }
		public Action<TR, IDataReader> Expression { get; set; }
	}
}
