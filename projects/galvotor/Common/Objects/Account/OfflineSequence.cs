/*
 * Holds one persisted OfflineSequence row: an Id primary key plus a Name and a SequenceIndicator.
 * Each property is a plain get/set over a private field, with no checks or conversion.
 */
using galvotor.Library.Attributes;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using galvotor.Common.Objects.Account.Enums;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Common.Objects.Account
{
    [Entity("OfflineSequence", IsPersistent = true)]
    public class OfflineSequence : IOfflineBaseClass
    {
        #region Members

        /// <summary>
        /// Each new instance gets a fresh Guid in its 36-character hyphenated text form. Assigning
        /// Id afterwards, as when a stored row is loaded, replaces that value.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();
        string _SequnceIndicator;
        string _Name;

        #endregion

        #region Constructors

        public OfflineSequence()
        {
        }

        #endregion

        #region Public Properties

        [SystemField]
        [PrimaryKey(0)]
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        
        [SystemField]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        
        /// <summary>
        /// Stores and returns whatever string is set, including null. Its backing field is spelled
        /// _SequnceIndicator, so a rename must cover both spellings.
        /// </summary>
        [SystemField]
        public string SequenceIndicator
        {
            get
            {
                return _SequnceIndicator;
            }
            set
            {
                _SequnceIndicator = value;
            }
        }

        #endregion
    }
}
