/*
 * Supplies the descriptions of a provider's initialization properties in one of two ways behind
 * one abstract method. They come either through the OleDbServices component that created the
 * provider, or directly from the provider's IDBProperties. The factory picks the matching
 * implementation when it creates the provider, and SetInitializeProperties calls it to build the
 * property values.
 */
using System.Runtime.CompilerServices;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core {
    internal abstract class Core_ProviderInitServices {
        public abstract Core_DataSource_InitProps GetDataSourceInitProps(ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx,
            IDBProperties pIDBProperties);
    }

    /// <summary>
    /// Keeps the services component and the provider class ID, so the lookup is done by those same
    /// services for that class.
    /// </summary>
    internal sealed class Core_ProviderInitServices_For_OleDbServices: Core_ProviderInitServices {
        private readonly OleDbServices m_OleDbServices;

        private readonly System.Guid m_ProviderClassID;

        public Core_ProviderInitServices_For_OleDbServices(
            OleDbServices oledbServices,
            System.Guid providerClassID
        ): base() {
            m_OleDbServices = oledbServices;
            m_ProviderClassID = providerClassID;
        }

        public override Core_DataSource_InitProps GetDataSourceInitProps(ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx,
            IDBProperties pIDBProperties
        ) {
            Core_DataSource_InitProps ret;
            
            bool service_was_locked = false;
#pragma warning disable RCS1139
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                // The services are locked only for this lookup. If they were disposed the lock
                // fails and an object-disposed error is raised, and the finally unlocks only a
                // lock that was actually taken.
                m_OleDbServices.ComponentLife__TryLock(ref service_was_locked);
                if (!service_was_locked) {
                    ThrowSysError.object_was_disposed(new Core_ExceptionRecord(HResultCode.E_FAIL, errorSourceID,
                        ErrMessageID.cn_err__cant_get_ds_init_props__services_was_disposed_0), "Services"
                    );
                }

                ret = m_OleDbServices.Dangerous__GetDsInitProps(m_ProviderClassID, errorSourceID, call_ctx, pIDBProperties);
            }
            finally {
                if (service_was_locked) {
                    m_OleDbServices.ComponentLife__UnLock();
                }
            }
#pragma warning restore RCS1139

            return ret;
        }
    }
    
    /// <summary>
    /// Holds no state, so one shared instance is exposed and the constructor is private.
    /// </summary>
    internal sealed class Core_ProviderInitServices_Std: Core_ProviderInitServices {
        private Core_ProviderInitServices_Std() : base() { }
        
        public override Core_DataSource_InitProps GetDataSourceInitProps(ErrSourceID errorSourceID, t_com_call_ctx_std call_ctx,
            IDBProperties pIDBProperties
        ) {
            return Core_DataSource_InitProps.Load(errorSourceID, call_ctx, pIDBProperties);
        }

        public static readonly Core_ProviderInitServices Instance = new Core_ProviderInitServices_Std();
    }
}
