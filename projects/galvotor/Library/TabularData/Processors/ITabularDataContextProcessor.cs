/*
 * Extends IProcessor with a settable ITabularDataContext from which processors read rows and the
 * start number.
 */
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Config;
using galvotor.Library.TabularData.Context;

namespace galvotor.Library.TabularData.Processors
{
    public interface ITabularDataContextProcessor : IProcessor
    {
        ITabularDataContext TabularDataContext {  get; set; }
    }
}
