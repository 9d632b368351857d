/*
 * Reads a stream that holds a run of numbered EOH sub objects and yields their contents lazily as
 * T. Elements asks EOHLazyClass<T>.FromStream for sub reader 1, then 2, 3 and so on, drains each
 * one with ReadSubReader, and stops at the first number for which no enumerator comes back. The
 * reader takes ownership of the stream: Dispose closes it, so enumeration has to finish before the
 * reader is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace galvotor.Plugins.Base.FileReaders
{
    public class ExportObjectFileReader<T> : IDisposable
    {
        private System.IO.Stream _stream;
        private System.Xml.Serialization.XmlSerializer _xmlSerializerEOH;

        public ExportObjectFileReader(System.IO.Stream s)
        {
            this._stream = s;
        }

        /// <summary>
        /// Built on first use and then reused for every sub reader this instance opens.
        /// </summary>
        private XmlSerializer xmlSerializerEOH
        {
            get
            {
                return this._xmlSerializerEOH ?? (this._xmlSerializerEOH =
                           new XmlSerializer(typeof(galvotor.OffSite.Objects.ActionDataClasses.Helpers.EOH)));
            }
            set { this._xmlSerializerEOH = value; }
        }

        public IEnumerable<T> Elements()
        {
            var currentObjectNumber = 0;
            galvotor.OffSite.Objects.ActionDataClasses.Helpers.EOH eoh = null;
            var currentSubObjectEnumerator = new galvotor.OffSite.Objects.ActionDataClasses.EOHLazyClass<T>.ElementEnumerator();
            while (true)
            {
                // A null Enumerator means no sub reader is open; this is both the starting state
                // and the state after one has been drained.
                if (currentSubObjectEnumerator.Enumerator == null)
                {
                    //we don't have a reader for the current object number yet - create it
                    currentObjectNumber++;
                    currentSubObjectEnumerator = galvotor.OffSite.Objects.ActionDataClasses.EOHLazyClass<T>.FromStream(this._stream, xmlSerializerEOH, currentObjectNumber);
                    //no more sub readers found
                    if (currentSubObjectEnumerator.Enumerator == null) yield break;
                }
                else
                {
                    //there are still items to be read
                    if (galvotor.OffSite.Objects.ActionDataClasses.EOHLazyClass<T>.ReadSubReader(currentSubObjectEnumerator,ref eoh))
                    {
                        // ReadSubReader filled eoh through the ref argument; e.g. sub objects 1
                        // and 2 holding 3 and 2 items yield 5 values, then FromStream for number 3
                        // returns no enumerator and the loop ends.
                        yield return eoh.GetObject<T>();
                    }
                    else
                    {
                        //current reader is at the end
                        //try the next one in the while loop
                        currentSubObjectEnumerator.Dispose();
                        // Resetting to an empty enumerator sends the next pass into the branch
                        // above, which moves on to the next object number.
                        currentSubObjectEnumerator = new galvotor.OffSite.Objects.ActionDataClasses.EOHLazyClass<T>.ElementEnumerator();
                    }
                }
            }
            
        }

        public void Dispose()
        {

            if (this._stream != null)
            {
                _stream.Close();
                _stream.Dispose();
            }
        }
    }
}
