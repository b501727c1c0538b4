// Stand-in for the book-service library's book data: progress, highlights and saved time, one XML file per book.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SoltaRia.BookService.Core.Models
{
    public class BookData
    {
        /// <summary>
        /// The folder the per-book files go in; the bootstrapper sets it.
        /// </summary>
        public static string Folder { get; set; }

        public int? Progress { get; set; }

        public List<Highlight> Highlights { get; set; } = new List<Highlight>();

        public List<Highlight> ImageHighlights { get; set; } = new List<Highlight>();

        public DateTime? SavedTime { get; set; }

        /// <summary>
        /// Removes that very highlight object from either list.
        /// </summary>
        public bool RemoveHighlight(IHighlight highlight)
        {
            return highlight is Highlight item && (Highlights.Remove(item) || ImageHighlights.Remove(item));
        }

        /// <summary>
        /// Reads Folder/identifier.xml; a missing or broken file gives empty data.
        /// </summary>
        public static BookData Load(string identifier)
        {
            try
            {
                using (var reader = new StreamReader(Path.Combine(Folder, identifier + ".xml")))
                {
                    if (new XmlSerializer(typeof(BookData)).Deserialize(reader) is BookData data)
                    {
                        return data;
                    }
                }
            }
            catch (Exception)
            {
            }

            return new BookData();
        }

        public void Save(string identifier)
        {
            Directory.CreateDirectory(Folder);

            using (var writer = new StreamWriter(Path.Combine(Folder, identifier + ".xml")))
            {
                new XmlSerializer(typeof(BookData)).Serialize(writer, this);
            }
        }
    }
}
