using System.Collections.Generic;

using Northwoods.Go;
using Northwoods.Go.Xml;

namespace torneTec.SystemDesk.Components.DiagramManager.DiagramBasics.DiagramElements
{
    /// <summary>
    /// Basics for all xml binding transformer classes for diagram classes.
    /// </summary>
    internal class DiagramXmlBindingTransformerBasics : GoXmlBindingTransformer
    {
        /// <summary>
        /// Initializes a new instance of <see cref="DiagramXmlBindingTransformerBasics" />.
        /// </summary>
        /// <param name="diagramElement">The diagram element.</param>
        private DiagramXmlBindingTransformerBasics(object diagramElement) : base(diagramElement)
        {
            // This is a static property, so every construction switches tracing on for all
            // GoXmlBindingTransformer instances, not just this one.
            GoXmlBindingTransformer.DefaultTracingEnabled = true;
            HandlesChildren = true;
            GeneratesPortsAsChildElements = false;
            BodyConsumesChildElements = true;
            IdAttributeUsedForSharedObjects = true;
        }

        /// <summary>
        /// Adds multiple bindings.
        /// </summary>
        /// <param name="properties">The properties.</param>
        private void AddBindings(IEnumerable<string> properties)
        {
            foreach (string property in properties)
            {
                // Names are passed on as given, and duplicates are not filtered here.
                AddBinding(property);
            }
        }

        /// <summary>
        /// Creates and initialized a new instance of <see cref="DiagramXmlBindingTransformerBasics" />.
        /// </summary>
        /// <param name="diagramElement">The diagram element.</param>
        /// <param name="xmlReaderWriter">xmlReader/Writer for xml import/export actions.</param>
        /// <returns>The created and initialized object.</returns>
        internal static DiagramXmlBindingTransformerBasics CreateNew(object diagramElement, GoXmlReaderWriterBase xmlReaderWriter)
        {
            DiagramXmlBindingTransformerBasics newTransformer;
            // The constructor is private, so every instance is created here and registered with a
            // reader/writer before it is returned.
            newTransformer = new DiagramXmlBindingTransformerBasics(diagramElement);
            xmlReaderWriter.AddTransformer(newTransformer);

            return newTransformer;
        }

        /// <summary>
        /// Creates and initialized a new instance of <see cref="DiagramXmlBindingTransformerBasics" />.
        /// </summary>
        /// <param name="diagramElement">The diagram element.</param>
        /// <param name="bindingProperties">The properties for the binding.</param>
        /// <param name="xmlReaderWriter">xmlReader/Writer for xml import/export actions.</param>
        /// <returns>The created and initialized object.</returns>
        internal static DiagramXmlBindingTransformerBasics CreateNew(object diagramElement,
            List<string> bindingProperties, GoXmlReaderWriterBase xmlReaderWriter)
        {
            DiagramXmlBindingTransformerBasics newTransformer;
            newTransformer = new DiagramXmlBindingTransformerBasics(diagramElement);
            // Bindings are added before registration, and a null list throws when enumerated.
            newTransformer.AddBindings(bindingProperties);
            xmlReaderWriter.AddTransformer(newTransformer);

            return newTransformer;
        }
    }
}
