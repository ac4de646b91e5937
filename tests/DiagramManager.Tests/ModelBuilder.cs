/*
 * Builds a fresh in-memory composition for tests: two component types, each with a port of one
 * shared sender-receiver interface, placed as prototypes inside a composition that also owns two
 * outer ports and three connectors. Each construction creates new objects. Every part is exposed
 * through a get-only property, so tests can refer to the exact instances that are wired together.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.Implementation;

namespace DiagramManager.Tests
{
    /// <summary>A small composition: a sender and a receiver connected by an assembly connector, delegated outwards.</summary>
    internal class ModelBuilder
    {
        public ModelBuilder()
        {
            Interface = new SenderReceiverInterface("SpeedIf");
            SenderType = new ApplicationSwComponentType("SenderType");
            SenderOut = SenderType.Ports.Add(new PPortPrototype("Out", Interface));
            ReceiverType = new ApplicationSwComponentType("ReceiverType");
            ReceiverIn = ReceiverType.Ports.Add(new RPortPrototype("In", Interface));
            Composition = new CompositionSwComponentType("Top");
            Sender = Composition.Components.Add(new SwComponentPrototype("Sender", SenderType));
            Receiver = Composition.Components.Add(new SwComponentPrototype("Receiver", ReceiverType));
            OuterOut = Composition.Ports.Add(new PPortPrototype("OuterOut", Interface));
            OuterIn = Composition.Ports.Add(new RPortPrototype("OuterIn", Interface));
            // Connectors are created last because they take the prototypes and ports assigned
            // above; if they were created earlier, those properties would still be null.
            Assembly = Composition.Connectors.Add(new AssemblySwConnector("Asm", Sender, SenderOut, Receiver, ReceiverIn));
            // Delegation links the outer OuterOut port to SenderOut on the Sender prototype.
            Delegation = Composition.Connectors.Add(new DelegationSwConnector("Del", OuterOut, Sender, SenderOut));
            // PassThrough joins the two outer ports directly, with no inner component between
            // them.
            PassThrough = Composition.Connectors.Add(new PassThroughSwConnector("Pass", OuterOut, OuterIn));
        }

        public SenderReceiverInterface Interface { get; }
        public ApplicationSwComponentType SenderType { get; }
        public ApplicationSwComponentType ReceiverType { get; }
        public IPortPrototype SenderOut { get; }
        public IPortPrototype ReceiverIn { get; }
        public CompositionSwComponentType Composition { get; }
        public SwComponentPrototype Sender { get; }
        public SwComponentPrototype Receiver { get; }
        public IPortPrototype OuterOut { get; }
        public IPortPrototype OuterIn { get; }
        public AssemblySwConnector Assembly { get; }
        public DelegationSwConnector Delegation { get; }
        public PassThroughSwConnector PassThrough { get; }
    }
}
