/*
 * Exercises the domain-model helpers against a small composition built by ModelBuilder: prototype
 * search, checks for existing connectors, port interface descriptions, reading elements from
 * diagram XML, schema validation, the licence gate and paper sizes. xUnit creates a new class
 * instance for each test, so the model field is rebuilt every time, and ports or diagrams added by
 * one test never reach another. Load and Validate turn a serialized T_CompositionDiagram into an
 * XmlDocument or a validated stream for the assertions.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using torneTec.SystemDesk.Components.DiagramManager;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram;
using torneTec.SystemDesk.Components.DiagramManager.CompositionDiagram.DirectAccessLayer;
using torneTec.SystemDesk.Components.DiagramManager.ExtensionMethods.DomainModel;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.Implementation;
using Xunit;

namespace DiagramManager.Tests
{
    public class DomainModelRulesTests
    {
        private readonly ModelBuilder model = new ModelBuilder();

        [Fact]
        public void SearchFindsPrototypesBySdIdUuidAndShortName()
        {
            var composition = model.Composition;

            Assert.Same(model.Receiver, DomainModelSearch.SearchSwComponentPrototypeBySdId(composition, model.Receiver.SdId.ToString()));
            // The Uuid is passed upper-cased, so the Uuid match must ignore case.
            Assert.Same(model.Receiver, DomainModelSearch.SearchSwComponentPrototypeByUuid(composition, model.Receiver.Uuid.Value.ToUpperInvariant()));
            Assert.Same(model.Receiver, DomainModelSearch.SearchSwComponentPrototypeByShortName(composition, "receiver"));
            // The combined search falls through from SdId and Uuid to the short name. With an
            // unparsable id and an unknown uuid it still finds OuterIn by name.
            Assert.Same(model.OuterIn, DomainModelSearch.SearchDelegationPortPrototypeBySdIdOrUuidOrShortName(composition, "no guid", "no uuid", "OuterIn"));
            // If none of the three keys matches, the result is null, not an exception.
            Assert.Null(DomainModelSearch.SearchSwComponentPrototypeBySdIdOrUuidOrShortName(composition, Guid.NewGuid().ToString(), "x", "Missing"));
            // SenderOut is not a delegation port of the composition, so even its exact SdId yields
            // null from the delegation-port search.
            Assert.Null(DomainModelSearch.SearchDelegationPortPrototypeBySdId(composition, model.SenderOut.SdId.ToString()));
        }

        [Fact]
        public void ConnectorRulesFindExistingConnectionsInEitherDirection()
        {
            var composition = model.Composition;
            // A new port with the same interface but no connector is the negative case for the
            // assembly check.
            var otherPort = model.ReceiverType.Ports.Add(new RPortPrototype("Other", model.Interface));

            // The requester side is given first and the provider side second, and the check still
            // finds the connector. Either argument order is accepted.
            Assert.True(composition.AssemblySwConnectorAlreadyExists(model.Receiver, model.ReceiverIn, model.Sender, model.SenderOut));
            Assert.False(composition.AssemblySwConnectorAlreadyExists(model.Sender, model.SenderOut, model.Receiver, otherPort));
            Assert.True(composition.DelegationSwConnectorAlreadyExists(model.OuterOut, model.Sender, model.SenderOut));
            Assert.False(composition.DelegationSwConnectorAlreadyExists(model.OuterIn, model.Sender, model.SenderOut));
            Assert.True(composition.PassThroughSwConnectorAlreadyExists(model.OuterIn, model.OuterOut));
            // A port is never pass-through connected to itself, even though OuterIn does have a
            // pass-through connector to OuterOut.
            Assert.False(composition.PassThroughSwConnectorAlreadyExists(model.OuterIn, model.OuterIn));
        }

        [Fact]
        public void PortDescriptionsComeFromTheInterfaceReference()
        {
            // A port built without an interface is the unresolved case. Its short name comes back
            // empty, not null.
            var unresolved = model.SenderType.Ports.Add(new RPortPrototype("Loose"));

            Assert.Equal("SpeedIf", model.SenderOut.GetInterfaceShortName());
            // The path is derived from the interface reference: the interface "SpeedIf" yields
            // "/SpeedIf".
            Assert.Equal("/SpeedIf", model.SenderOut.GetOriginalAutosarPath());
            Assert.True(model.SenderOut.IsPortInterfaceResolveable());
            Assert.False(unresolved.IsPortInterfaceResolveable());
            Assert.Equal(string.Empty, unresolved.GetInterfaceShortName());
            Assert.False(model.SenderOut.IsServiceInterface());
        }

        [Fact]
        public void DiagramXmlIsReadForItsElements()
        {
            var empty = model.Composition.CompositionDiagrams.Add(new GraphicalCompositionDiagram("Empty"));
            var filled = model.Composition.CompositionDiagrams.Add(new GraphicalCompositionDiagram("Filled"));
            // Empty is stamped with the running build's version and has no elements. Filled
            // carries version 6.0 and two elements.
            empty.DiagramXmlDocument.Set(Load(new T_CompositionDiagram { Version = ServiceProvider.TryGetService<IEnvironmentManager>().BuildVersionString }));
            var diagram = new T_CompositionDiagram { Version = "6.0" };
            // This element's Id is Sender's SdId, so SdId lookup can find it. The next element has
            // a random Id, so only its name, OuterIn, can find it.
            diagram.Element.Add(new T_Element { Id = model.Sender.SdId.ToString(), Name = "Sender", ElementType = "SwComponentPrototype" });
            diagram.Element.Add(new T_Element { Id = Guid.NewGuid().ToString(), Name = "OuterIn", ElementType = "DelegationPortPrototype" });
            filled.DiagramXmlDocument.Set(Load(diagram));

            Assert.True(DirectAccess.IsDiagramEmpty(empty));
            Assert.False(DirectAccess.IsDiagramEmpty(filled));
            // SdId lookup returns only Sender. Short-name lookup returns both elements, in
            // document order.
            Assert.Equal(new object[] { model.Sender }, DirectAccess.GetElementsFromDiagramXmlDocumentBySdId(filled));
            Assert.Equal(new object[] { model.Sender, model.OuterIn }, DirectAccess.GetElementsFromDiagramXmlDocumentByShortName(filled));
            // Only the 6.0 document needs migration; a document stamped with the current build
            // version does not.
            Assert.False(DirectAccess.RequiresMigration(empty));
            Assert.True(DirectAccess.RequiresMigration(filled));
        }

        [Fact]
        public void SchemaAcceptsWrittenDiagramAndRejectsBrokenOne()
        {
            var diagram = new T_CompositionDiagram { Version = "7.1", Role = "None" };
            // XSpecified and VisibleSpecified make the XML serializer write X and Visible at all,
            // so the schema check also covers typed attributes.
            diagram.Element.Add(new T_Element { Name = "Sender", X = 10, XSpecified = true, Visible = false, VisibleSpecified = true, PortPrototype = { new T_PortPrototype { Name = "Out", Side = "Right" } } });
            diagram.Connection.Add(new T_Connection { Name = "Asm", Points = "0 0 10 10" });

            Validate(diagram.Serialize());
            // A non-numeric X and an unknown root element must both fail. ThrowsAny is used
            // because the test does not fix the exception type.
            Assert.ThrowsAny<Exception>(() => Validate("<CompositionDiagram><Element X=\"left\" /></CompositionDiagram>"));
            Assert.ThrowsAny<Exception>(() => Validate("<ComponentDiagram />"));
        }

        [Fact]
        public void LicenceGateRefusesEveryDiagramKind()
        {
            // Enumerating the enum asks the gate about every kind without listing them one by one.
            foreach (DiagramKind kind in Enum.GetValues(typeof(DiagramKind)))
            {
                Assert.False(LicenceManager.AllowOperation(kind));
            }
        }

        [Fact]
        public void PaperSizesRotateBetweenPortraitAndLandscape()
        {
            // Rotating swaps width and height and turns "Portrait" into "Landscape" in the name.
            var landscape = PaperSizeDefinition.Rotate(PaperSizeDefinitions.A4);

            Assert.Equal("A4 (Portrait)", PaperSizeDefinitions.A4.Name);
            Assert.Equal("A4 (Landscape)", landscape.Name);
            Assert.Equal(PaperSizeDefinitions.A4.Height, landscape.Width);
            Assert.Equal("Full Size", PaperSizeDefinitions.FullSize.Name);
            // The complete list holds exactly one landscape Letter entry, so a rotated size is not
            // listed twice.
            Assert.Single(PaperSizeDefinitions.CompletePaperSizeDefinitionList, p => p.Name == "Letter (Landscape)");
        }

        /// <summary>
        /// The diagram is serialized and then reparsed, because DiagramXmlDocument.Set takes an
        /// XmlDocument.
        /// </summary>
        private static XmlDocument Load(T_CompositionDiagram diagram)
        {
            var document = new XmlDocument();
            document.LoadXml(diagram.Serialize());
            return document;
        }

        private static void Validate(string xml)
        {
            // The validator reads a UTF-8 byte stream. The tests count on ValidateDocument
            // throwing on any schema error.
            var validator = new DiagramXmlSchemaValidator(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            validator.ValidateDocument();
        }
    }
}
