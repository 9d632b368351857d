namespace galvotor.Common.Objects.IoC
{
    /// <summary>
    /// The "upper" IoC-Interface. Classes filled with methods based upon this interface are able to be used as
    /// a Service throug the <code>Resolver</code>
    /// </summary>
    public interface IIoC
    {
        /// <summary>
        /// Every IoC-Interface may hold a <code>ServiceContext</code>
        /// </summary>
        object ServiceContext { set; }
    }
}
