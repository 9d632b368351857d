/*
 * Keeps one binding's offsets, reference-value size and alignment, status and info index, and
 * passes release of its data to the owning BindService.
 */
using System;
using fendevio.data.oledb.core.bind_services;
using fendevio.lib.oledb;
namespace fendevio.data.oledb.core
{
    internal sealed class Core_Binding : TDBBinding
    {
        public nuint Core__obBase;
        public nuint Core__obRefValue;
        public BindService Core__BindService;
        public nuint Core__cbRefValueSize;
        public ushort Core__cbRefValueAlign;
        public DBBINDSTATUS Core__Status;
        public int Core__iInfo;

        public Core_Binding(BindService BindService)
        {
            this.Core__BindService = BindService;
            // The info index starts at -1 rather than 0 and keeps that value until other code
            // assigns it.
            this.Core__iInfo = -1;
        }

        public bool Core__HasRefData() => this.Core__cbRefValueSize != UIntPtr.Zero;

        public void Core__ReleaseBindData(fendevio.lib.com.IComApiProvider comApiProvider, nint pData)
        {
            BindService.tagReleaseDataCtx releaseDataCtx = new BindService.tagReleaseDataCtx(comApiProvider);
            // Wraps the COM API provider in a release context, then lets the bind service release
            // the data at pData for this binding.
            this.Core__BindService.ReleaseData(releaseDataCtx, this, pData);
        }
    }
}
