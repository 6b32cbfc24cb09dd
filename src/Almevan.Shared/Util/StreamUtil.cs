/*
 * Helpers that move data between streams, files and XML. SaveToFile and LoadFromFile copy whole
 * files through CopyStream, while ReadStream and WriteStream carry binary data inside an XML
 * element as base64. GetStream serializes an object with XmlSerializer. GetObjectFromStream reads
 * one back, and can first call TryDetectRootName to pick up the document's actual root element and
 * use a cached serializer built for that root name.
 */
namespace Almevan.Shared.Util
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Xml;
    using System.Xml.Serialization;

    public static class StreamUtil
    {
        /// <summary>
        /// Synchronized on a static method locks on the StreamUtil type, so only one save runs at a
        /// time. The stream must be seekable because it is rewound to 0, and it is left positioned
        /// at its end afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SaveToFile(String pathDestination, Stream stream)
        {
            if (!String.IsNullOrEmpty(pathDestination) && stream != null)
            {
                stream.Position = 0;
                FileInfo fileInfo = new FileInfo(pathDestination);
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }
                // FileMode.Create truncates an existing file, so the result holds only the
                // stream's bytes.
                using (Stream file = File.Open(pathDestination, FileMode.Create, FileAccess.Write))
                {
                    CopyStream(stream, file);
                }
            }
        }


        public static Stream LoadFromFile(String pathSource)
        {
            if (!String.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                // The whole file is buffered in memory, so the returned stream stays usable after
                // the file handle is closed.
                MemoryStream memoryStream = new MemoryStream();
                if (FileUtil.FileInUse(pathSource))
                {
                    // When the file is in use, the bytes are read from the path that
                    // FileUtil.CopyFileToTemp returns.
                    pathSource = FileUtil.CopyFileToTemp(pathSource); 
                }

                using (Stream file = File.OpenRead(pathSource))
                {
                    CopyStream(file, memoryStream);
                    memoryStream.Position = 0;
                }

                return memoryStream;
            }

            return null;
        }

        /// <summary>
        /// Copies from the source's current position to its end. Neither position is reset and the
        /// target is not flushed; a null argument makes it do nothing.
        /// </summary>
        public static void CopyStream(Stream source, Stream target)
        {
            if (source != null && target != null)
            {
                const int ChunkSize = 4096;
                byte[] buffer = new byte[ChunkSize];
                int read = 0;
                while ((read = source.Read(buffer, 0, ChunkSize)) > 0)
                {
                    target.Write(buffer, 0, read);
                }
            }
        }

        public static Stream GetStream(Object obj)
        {
            if (obj != null)
            {
                var stream = new MemoryStream();
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(stream, obj);
                // The stream is returned with its position just after the last serialized byte.
                return stream;
            }
            return null;
        }

        public static Stream ReadStream(this XmlReader reader, Int32 length)
        {
            MemoryStream memStream = null;

            // Captured before ReadStartElement, because that call moves the reader off the element
            // this property describes.
            var isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
                if (length > 0)
                {
                    const int ChunkSize = 1024;
                    // The length is only the initial capacity; longer content still grows the
                    // stream.
                    memStream = new MemoryStream(length);
                    byte[] buffer = new byte[ChunkSize];
                    int readed;
                    do
                    {
                        // Returns 0 once the element's content is exhausted, which ends the loop.
                        // For 2500 decoded bytes the reads are 1024, 1024, 452, 0.
                        readed = reader.ReadContentAsBase64(buffer, 0, ChunkSize);
                        memStream.Write(buffer, 0, readed);
                    } while (0 < readed);
                    memStream.Position = 0;
                }

                reader.ReadEndElement();
            }

            return memStream;
        }

        public static void WriteStream(XmlWriter writer, Stream stream)
        {
            if (stream != null)
            {
                //We want reset the position of the stream
                stream.Position = 0;
                // Not disposed, because disposing a BinaryReader would also close the caller's
                // stream.
                var binaryReader = new BinaryReader(stream);
                const int ChunkSize = 1024;
                byte[] buffer = new byte[ChunkSize];
                int read = 0;
                do
                {
                    read = binaryReader.Read(buffer, 0, ChunkSize);
                    writer.WriteBase64(buffer, 0, read);
                } while (ChunkSize <= read);
            }
        }

        /// <summary>
        /// XmlSerializer instances built with an XmlRootAttribute are not cached by the framework,
        /// so they are kept here by type and root name. The lock is needed because Dictionary is
        /// not thread-safe.
        /// </summary>
        private static readonly Dictionary<String, XmlSerializer> RootSerializers = new Dictionary<String, XmlSerializer>();

        private static XmlSerializer GetRootSerializer(Type type, String rootName)
        {
            String key = type.AssemblyQualifiedName + "|" + rootName;
            lock (RootSerializers)
            {
                XmlSerializer serializer;
                if (!RootSerializers.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, new XmlRootAttribute(rootName));
                    RootSerializers.Add(key, serializer);
                }
                return serializer;
            }
        }

        public static T GetObjectFromStream<T>(this Stream stream)
        {
			return GetObjectFromStream<T>(stream, false);
        }

        public static T GetObjectFromStream<T>(this Stream stream, bool detectRootName)
        {
			T value = default(T);
			
			if (stream != null)
			{
				String rootName = null;
				if (detectRootName)
				{
					// Detection rewinds the stream to 0, so deserialization then starts from the
					// beginning.
					rootName = TryDetectRootName(stream);
				}
				
				using (var xmlTextReader = new XmlTextReader(stream))
				{
					// A null resolver stops external DTDs and entities from being fetched.
					xmlTextReader.XmlResolver = null;
					XmlSerializer serializer = null;
					
					if (!String.IsNullOrEmpty(rootName))
					{
						serializer = GetRootSerializer(typeof(T), rootName);
					}					
					else
					{
						// Used when detection is off or finds no root, so the type's own root
						// mapping applies.
						serializer = new XmlSerializer(typeof(T));
					}
					
					value = (T)serializer.Deserialize(xmlTextReader);
				}
			}
			
			return value;
        }
        
        public static String TryDetectRootName(Stream stream)
        {
            String rootName = String.Empty;
            
            if (stream != null)
            {
                try
                {
                    //don't want to influence the stream which could cause problem for strong reference to it.
                    MemoryStream workingStream = new MemoryStream();
                    
                    // Copies only from the current position, and then sets the original back to 0
                    // rather than to where it was.
                    CopyStream(stream, workingStream);
                    //we also want to leave the stream in same state as before,
                    stream.Position = 0;
                    workingStream.Position = 0;
                    
                
                    using (var reader = new XmlTextReader(workingStream))
                    {
                        reader.XmlResolver = null;
                        // Skips the declaration, comments and whitespace, so `<?xml ...?><Order>`
                        // yields "Order". A document with no element gives String.Empty, as does
                        // any exception, which the empty catch swallows.
                        do
                        {
                        } while (reader.Read() && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement);


                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            rootName = reader.Name;
                        }
                    }
                }
                catch
                {
                }
            }
            
            return rootName;
        }
    }
}
