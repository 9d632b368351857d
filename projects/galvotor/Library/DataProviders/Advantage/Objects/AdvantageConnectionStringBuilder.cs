/*
 * Binds the generic BaseDbConnectionStringBuilder to AdvantageConnectionObject; it adds no members
 * of its own.
 */
using galvotor.Library.DataProviders.Advantage.Objects;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Advantage.Objects
{
    public class AdvantageConnectionStringBuilder : BaseDbConnectionStringBuilder<AdvantageConnectionObject>
    {
        public AdvantageConnectionStringBuilder()
        {
        }
    }
}
