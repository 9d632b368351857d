/*
 * A tree node of action data that also carries IOffSiteActionData fields. ActionDataHolders and
 * ParentDataHolder link children and parent, and implementers expose the payload and its type,
 * walk the tree and report errors or warnings.
 */
using galvotor.OffSite.Objects.OffSite;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.ActionData.BaseClasses
{
    [PublicAPI]
    public interface IActionDataHolder : IOffSiteActionData
    {
        List<IActionDataHolder> ActionDataHolders { get; set; }

        IActionDataHolder ParentDataHolder { get; set; }

        void Initialize( OffSiteActionData offSiteActionData );

        object GetDataObject();

        Type GetDataType();

        IEnumerable<IActionDataHolder> GetChildren();

        IEnumerable<IActionDataHolder> GetParents();

        IActionDataHolder GetRootNode();

        bool HasError();

        bool HasWarning();

    }
}
