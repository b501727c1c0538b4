/*
 * Holds one library entry: its file path, identifier, file list and nullable added and last-read
 * times, stored as an element of the serialized library.
 */
using System;
using System.Collections.Generic;

namespace MeltaDex.Models
{
    [Serializable]
    public class LibraryBook
    {
        public DateTime? LastRead { get; set; }
        public DateTime? Added { get; set; }
        public string FilePath { get; set; }
        public string Identifier { get; set; }

        public List<string> Files { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; the properties are then filled
        /// from the XML.
        /// </summary>
        public LibraryBook()
        {
        }

        public LibraryBook(string filePath, 
            string identifier, 
            List<string> files, 
            DateTime? added,
            DateTime? lastRead)
        {
            Files = files;
            FilePath = filePath;
            Identifier = identifier;
            LastRead = lastRead;
            Added = added;
        }
    }
 }
