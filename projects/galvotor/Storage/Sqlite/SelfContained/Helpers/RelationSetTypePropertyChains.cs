/*
 * Records three things for one registered type and name: whether the relation is one-to-one, the
 * id of the manager it was first registered with, and the property chains the relation set owns.
 */
using galvotor.Library.Generics;
using System;
using System.Collections.Generic;

namespace galvotor.Storage.Sqlite.SelfContained.Helpers
{
    public class RelationSetTypePropertyChains
    {

        public bool IsOneToOne { get; set; }
        /// <summary>
        /// Id of the RelationSetManager
        /// </summary>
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


        /// <summary>
        /// Each instance starts with its own random GUID, which RegisterTypeToSet overwrites with
        /// its manager's Id.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();
        public Type OriginalType;
        List<List<ReflectionHelper.PropertyInfoWithPath>> _ListOfOwnedPropertyChain;
        /// <summary>
        /// Created on first read; each inner list is one property path built from an include
        /// expression.
        /// </summary>
        public List<List<ReflectionHelper.PropertyInfoWithPath>> ListOfOwnedPropertyChain
        {
            get
            {
                if (_ListOfOwnedPropertyChain == null)
                {
                    _ListOfOwnedPropertyChain = new List<List<ReflectionHelper.PropertyInfoWithPath>>();

                }

                return _ListOfOwnedPropertyChain;
            }
            set
            {
                _ListOfOwnedPropertyChain = value;

            }
        }

        string _Name;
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
    }
}
