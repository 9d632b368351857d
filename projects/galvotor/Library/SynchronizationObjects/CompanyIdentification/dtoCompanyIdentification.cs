using System;
using System.Linq;

namespace galvotor.Library.SynchronizationObjects.CompanyIdentification
{
    /// <summary>
    /// A company of a contract matched by the corporate-rating service: the company's code and
    /// type in the contract and the id of its match. The property names are those of the
    /// TempCrDownload rows the download is stored as.
    /// </summary>
    public class dtoCompanyIdentification
    {
        public string Code { get; set; }

        public int TypeEnum { get; set; }

        public string MatchId { get; set; }

        /// <summary>
        /// When the service last changed the match; the next download asks for changes after the
        /// newest one.
        /// </summary>
        public DateTimeOffset LastModified { get; set; }

        /// <summary>
        /// A new T with the values of the properties of the same name and type (the stored row of
        /// this match).
        /// </summary>
        public T ToEntity<T>() where T : new()
        {
            T entity = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var source = GetType().GetProperty(property.Name);
                if (source != null && source.CanRead && property.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    property.SetValue(entity, source.GetValue(this));
                }
            }
            return entity;
        }
    }
}
