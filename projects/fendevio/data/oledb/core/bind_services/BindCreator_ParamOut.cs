/*
 * One-method factory contract that turns parameter data into a binding.
 */
namespace fendevio.data.oledb.core.bind_services
{
    interface BindCreator_ParamOut
    {
        Core_Binding CreateBinding(Core_ParameterData ParameterData);
    }
}
