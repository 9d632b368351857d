/*
 * Declares an internal interface with two methods that return the SAFEARRAYBOUND and SAFEARRAY
 * entries of ComStructProps.
 */
namespace fendevio.lib.com
{
    internal interface TComStructProps_Provider
    {
        ComStructProps.tagSAFEARRAYBOUND Get_SAFEARRAYBOUND();

        ComStructProps.tagSAFEARRAY Get_SAFEARRAY();
    }
}
