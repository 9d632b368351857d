/*
 * Checks a field expression path by trying PathHelper.Parse and turning any exception into a
 * localized error message on the returned result.
 */
using galvotor.Library.TabularData.Helper;
using galvotor.Library.Language.Objects;
using galvotor.Library.Wrappers;
using System;
using System.Linq.Expressions;
namespace galvotor.Library.TabularData.Validators
{
    public class PathValidator
    {
        public PathValidator()
        {
            
        }

        public IBaseLocalizableResultWrapper ValidateFieldExpressionPath(string path)
        {
            var result = new BaseLocalizableResultWrapper();

            try
            {
                PathHelper.Parse(path);
            }
            catch (Exception exc)
            {
                // Every exception type is caught, so a parse failure never propagates. When the
                // path parses, no message is added.
                result.AddErrorMessage(new LocalizedString(exc.Message));
            }

            return result;
        }
    }
}
