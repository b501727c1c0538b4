/*
 * Holds the library's book list under the XML root "Library" and writes it to
 * ProgramHelper.LibraryFilePath. Serialize returns true after a successful write and false on any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MeltaDex.Helper;

namespace MeltaDex.Models
{
    [Serializable]
    [XmlRoot(ElementName = "Library")]
    public class LibraryBooks
    {
        public LibraryBooks()
        {
            Serializer = new XmlSerializer(typeof(LibraryBooks));
            Books = new List<LibraryBook>();
        }

        public readonly XmlSerializer Serializer;
        public List<LibraryBook> Books { get; set; }

        public bool Serialize()
        {
            try
            {
                // Serializing into memory first means the file is written only after serialization
                // has succeeded, so a serialization error leaves any existing file untouched.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Serializer.Serialize(memoryStream, this);
                    File.WriteAllBytes(ProgramHelper.LibraryFilePath, memoryStream.ToArray());
                }

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
