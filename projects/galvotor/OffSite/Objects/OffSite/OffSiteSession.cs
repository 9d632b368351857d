/*
 * Records one account session on a machine: the user, Windows user, domain and computer it runs
 * under, when it started and was last active, its mode, and whether it is active. It is a
 * persistent data-contract entity that implements the changeable synchronized table interface and
 * carries both local and server timestamps. Its SessionActions collection links to
 * OffSiteSessionAction records through their Session foreign key, which those records store in
 * SessionId.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;
using galvotor.Common.Objects.Account.Enums;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("OffSiteSession", IsPersistent = true)]
    [DataContract]
    public class OffSiteSession : IOfflineBaseChangeableSynchronizedTable
    {
        private string _Id = Guid.NewGuid().ToString();
        /// <summary>
        /// New sessions start active, and IsActive reads and writes this field, so a session counts
        /// as active until a caller clears it.
        /// </summary>
        private bool _IsActive = true;
        private bool _IsDeleted;
        public OffSiteSession()
        {

        }



        [SystemField]
        [PrimaryKey(0)]
        [DataMember]
        public new string Id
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







        [DataMember]
        [SystemField]
        public string AccountSessionId { get; set; }



        [SystemField]
        [DataMember]
        public string UserId { get; set; }



        [SystemField]
        [DataMember]
        public string ComputerName { get; set; }



        /// <summary>
        /// The WindowsUser this database session was built for.
        /// </summary>
        [SystemField]
        [DataMember]
        public string WindowsUser { get; set; }




        /// <summary>
        /// The domain this session is operating in.
        /// </summary>
        [DataMember]
        [SystemField]
        public string DomainName { get; set; }




        /// <summary>
        /// This class does not set StartTime or LastActiveTime, so both remain
        /// default(DateTimeOffset) until a caller fills them.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset StartTime { get; set; }




        [DataMember]
        [SystemField]
        public DateTimeOffset LastActiveTime { get; set; }




        [DataMember]
        [SystemField]
        public new bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                _IsActive = value;
            }
        }


        [SystemField]
        [DataMember]
        public SessionModeEnum SessionMode { get; set; }



        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp
        {
            get;
            set;
        }


        /// <summary>
        /// The time this server record was updated.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }


        [DataMember]
        [SystemField]
        public new bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                _IsDeleted = value;
            }
        }





        /// <summary>
        /// Carries no DataMember attribute, so the action list is not part of the serialized
        /// session. It is tied to actions only through their Session navigation property.
        /// </summary>
        [CollectionForeignKey("Session")]
        public new IList<OffSiteSessionAction> SessionActions { get; set; }
    }
}
