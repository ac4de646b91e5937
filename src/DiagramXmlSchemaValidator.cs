using System;
using System.IO;
using System.Text;
using System.IO;

using torneTec.SystemDesk.Components.DiagramManager.Properties;

namespace torneTec.SystemDesk.Components.DiagramManager
{
    using System.Xml;

    /// <summary>
    /// Class for validating a diagram document against an XML schema.
    /// </summary>
    internal class DiagramXmlSchemaValidator
    {
        /// <summary>
        /// Reference to the input stream containing the diagram to validate
        /// </summary>
        private readonly Stream stream;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramXmlSchemaValidator"/> class.
        /// </summary>
        /// <param name="stream">The stream that contains the diagram to validate</param>
        public DiagramXmlSchemaValidator(Stream stream)
        {
            // The validator keeps this stream and closes it in Close, so a stream passed in here
            // is closed along with the validator.
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            this.stream = stream;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagramXmlSchemaValidator"/> class.
        /// </summary>
        /// <param name="filename">The name of the file that contains the diagram file to validate</param>
        public DiagramXmlSchemaValidator(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            // FileShare.ReadWrite lets other processes keep the file open for writing while it is
            // read here. A missing file throws at construction, not in ValidateDocument.
            this.stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary>
        /// Gives access to the internal stream.
        /// </summary>
        /// <value>
        /// The stream that contains the diagram to validate.
        /// </value>
        public Stream Stream => this.stream;

        /// <summary>
        /// Frees all resources referenced by the validator.
        /// </summary>
        public void Close()
        {
            // Both constructors end up here, so Close always releases the stream, whether the
            // validator opened it or the caller passed it in.
            this.stream.Close();
            this.stream.Dispose();
        }

        /// <summary>
        /// Validates a diagram file against the XML schema.
        /// </summary>
        /// <exception cref="System.Exception">Thrown if a validation error occurs</exception>
        /// <exception cref="System.IO.FileNotFoundException">Thrown if the file referenced by the
        /// Filename property doesn't exist</exception>
        public void ValidateDocument()
        {
            // create the settings for the reader
            XmlReaderSettings settings = new XmlReaderSettings();

            // add the schema
            settings.Schemas.Add(null, XmlReader.Create(new StringReader(Resource.DiagramXmlFormatSchema)));
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = false;
            settings.ValidationType = ValidationType.Schema; // validate against schema

            //In svn file older than 1.0 can have xml problems like byte 239
            //here we fix these problems when validate the file
            XmlDocument xmlDoc = new XmlDocument();
            // The rest of the stream is read from its current position. LoadXml throws on
            // malformed XML before any schema check runs, and outside the try below, so that error
            // carries no position suffix.
            StreamReader reader = new(this.stream);
            xmlDoc.LoadXml(reader.ReadToEnd());
            MemoryStream fixedStream = new MemoryStream();
            xmlDoc.Save(new XmlTextWriter(fixedStream, new UTF8Encoding()));
            // Rewind, or the validating reader would start at the end of the re-saved bytes and
            // see nothing.
            fixedStream.Position = 0;
            //SVNFix Ende

            // read and validate the xml file
            using (XmlReader xmlReader = XmlReader.Create(fixedStream, settings))
            {
                // LinePosition refers to the re-saved copy in fixedStream, not to the original
                // input, so it can differ from the column in the file.
                IXmlLineInfo lineInfo = (IXmlLineInfo)xmlReader;

                try
                {
                    // Reading to the end is what drives the schema check. No
                    // ValidationEventHandler is set, so the first schema error throws here.
                    while (xmlReader.Read())
                    {
                    }
                }
                catch (Exception ex)
                {
                    // Every failure is rethrown as a plain Exception carrying only the message and
                    // the column. Callers see neither the original exception type nor an inner
                    // exception.
                    throw new Exception(ex.Message + " (Position: " + lineInfo.LinePosition + ")");
                }
            }
        }
    }
}
