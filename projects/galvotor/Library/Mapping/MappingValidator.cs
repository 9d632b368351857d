using galvotor.Library.Orm.TypeInfo;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// Checks that the import mappings fill every field the export reads.
    /// </summary>
    public class MappingValidator
    {
        public MappingValidator()
        {
        }

        /// <summary>
        /// True when every field to export is among the imported fields (same ORM type and field
        /// name). missingImportFields lists the fields to export that no import fills;
        /// notSatisfied lists those of them whose ORM type is not imported at all.
        /// </summary>
        public bool ValidateImportVsExport(IList<IField> importedFields, IList<IField> fieldsToExport, out IList<IField> missingImportFields, out IList<IField> notSatisfied)
        {
            var imported = (importedFields ?? new List<IField>()).Where(x => x != null).ToList();

            missingImportFields = (fieldsToExport ?? new List<IField>())
                .Where(x => x != null && !imported.Any(i => i.OrmTypeName == x.OrmTypeName && i.FieldName == x.FieldName))
                .ToList();

            notSatisfied = missingImportFields
                .Where(x => !imported.Any(i => i.OrmTypeName == x.OrmTypeName))
                .ToList();

            return missingImportFields.Count == 0;
        }
    }
}
