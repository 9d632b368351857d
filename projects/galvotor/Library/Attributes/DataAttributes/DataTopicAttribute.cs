/*
 * Tags a class with one or more data topics and answers whether a given topic is among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Attributes.DataAttributes
{
    // ReSharper disable ClassNeverInstantiated.Global

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DataTopicAttribute : Attribute
    {
        /// <summary>
        /// With no arguments the loop never runs, so the backing list stays null.
        /// </summary>
        public DataTopicAttribute(params DataTopicEnum[] datatopics)
        {
            foreach (DataTopicEnum topic in datatopics)
            {
                DataTopics.Add(topic);
            }
        }

        private List<DataTopicEnum> m_DataTopics;

        public List<DataTopicEnum> DataTopics
        {
            get => m_DataTopics ?? (m_DataTopics = new List<DataTopicEnum>());
            set => m_DataTopics = value;
        }

        public bool ContainsTopic(DataTopicEnum dataTopic)
        {
            // Checks the field first, so asking a tag with no topics returns false without
            // creating the list.
            return m_DataTopics != null && DataTopics.Any(topic => topic == dataTopic);
        }
    }
}
