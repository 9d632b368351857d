/*
 * Builds pieces of C# source text as strings: an Entity attribute, a fixed ORM type attribute,
 * auto-property declarations, and namespace and class openers and closers. Nothing is kept between
 * calls, so the caller joins the pieces in order and supplies the class's opening brace itself.
 */
namespace galvotor.Library.Compilation.Templates
{
    public static class ClassBuilderHelper
    {
        #region entity attribute string growing

        public static string GetEntityAttribute(string entityName, bool isPersistent, string displayGroup = null)
        {
            string displayGroupChecked = displayGroup;
            // A null or empty group becomes "Undefined".
            if (string.IsNullOrEmpty(displayGroupChecked))
            {
                displayGroupChecked = "Undefined";
            }
            string eType = "EntityType.NonPersistent";
            if (isPersistent)
            {
                eType = "EntityType.Persistent";
            }
            // For example ("Order", true, null) gives [Entity(Order.ToString(),
            // EntityType.Persistent, "Undefined")]; entityName goes in unquoted, so it must be an
            // expression valid in the generated code.
            return string.Format(
                "[Entity({0}.ToString(), {1}, \"{2}\")]"
                , entityName
                , eType
                , displayGroupChecked);
        }

        public static string GetOrmTypeInfoAttribute()
        {
            // Verbatim string, so each doubled quote comes out as one; every call returns the same
            // text.
            return @"[OrmTypeInfoAttribute(
    EntityType.NonPersistent
    , ""galvotor.Library.Compilation""
    , ""galvotor.Library.Compilation.Entities""
    , ""PreComp_0""
    , ""galvotor.Library.Orm.Implementations.Compilation""
    , ""CompileEntityProvider""
    , ""galvotor.Library.Orm.Implementations.Compilation""
    , ""CompileEntityConsumer"")]"
                ;
        }

        #endregion

        #region properties stuff

        public static string GetProperty(string propertyName, System.Type propertyType)
        {
            string typeChecked = propertyType.FullName;
            if (propertyType.IsGenericType)
            {
                // Nullable types get the short form, so Nullable<Int32> becomes System.Int32?
                // instead of its long generic FullName.
                if (propertyType.GetGenericTypeDefinition() == typeof(System.Nullable<>))
                {
                    typeChecked = propertyType.GenericTypeArguments[0].FullName + "?";
                }
            }
            return GetProperty(propertyName, typeChecked);
        }

        public static string GetProperty(string propertyName, string propertyTypeFullName)
        {
            // Doubled braces give literal ones, so ("Id", "System.Int32") yields public
            // System.Int32 Id { get; set; }.
            return string.Format("public {1} {0} {{ get; set; }}", propertyName, propertyTypeFullName);
        }

        #endregion

        #region class building stuff

        /// <summary>
        /// Unlike StartNameSpace, no opening brace is emitted; a null inheritsType leaves out the
        /// base list.
        /// </summary>
        public static string StartClass(string className, System.Type inheritsType)
        {
            if (inheritsType != null)
            {
                return string.Format("public class {0} : {1}", className, inheritsType.FullName);
            }
            else
            {
                return string.Format("public class {0}", className);
            }
        }

        /// <summary>
        /// Emits just the closing brace; the name appears only in a trailing comment.
        /// </summary>
        public static string EndClass(string className)
        {
            return string.Format("}} // End class {0}", className);
        }

        public static string StartNameSpace(string nameSpace)
        {
            return string.Format("namespace {0} {{", nameSpace);
        }

        public static string EndNameSpace(string nameSpace)
        {
            return string.Format("}} // End namespace {0}", nameSpace);
        }

        #endregion
    }
}
