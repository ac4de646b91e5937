/*
 * Checks three editing jobs that keep their data in static, shared places: the style clipboard in
 * StyleManager, the paste-as-link store in DiagramManagerClipboardStore, and the preference page
 * backed by Settings.Default. Each test fills the shared place, checks it, and then clears or
 * resets it, so a later test does not inherit copied styles, stored items or changed settings.
 * Styled is a small element whose two descriptors read and write its own properties. That is all
 * the style copy needs from an element.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components.DiagramManager;
using torneTec.SystemDesk.Components.DiagramManager.Dialogs;
using torneTec.SystemDesk.Components.DiagramManager.GraphicalPropertyDescriptors;
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using torneTec.SystemDesk.Components.PreferenceManager.Exceptions;
using Xunit;

// The preference page writes the application settings that other tests read.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiagramManager.Tests
{
    /// <summary>
    /// The editing jobs whose own code runs without PresentationCore (Mono has none): the style clipboard, the clipboard
    /// store of paste-as-link and the preference page. Every diagram model and node view model holds WPF types
    /// (brushes, Visibility), which Mono cannot load; those jobs are followed through the code instead.
    /// </summary>
    public class DiagramEditingTests
    {
        /// <summary>
        /// Set has to take a snapshot of the values. After Set, FontSize goes from 12 to 20 and
        /// ShowName from true to false, yet a fresh element filled from the copy still gets 12 and
        /// true. Element, however, must still be the live source object itself.
        /// </summary>
        [Fact]
        public void CopiedStyleKeepsTheValuesOfTheMomentOfCopyingUntilReset()
        {
            var source = new Styled { FontSize = 12, ShowName = true };
            StyleManager.Set(source);
            source.FontSize = 20;
            source.ShowName = false;

            Assert.Same(source, StyleManager.Element);
            var target = new Styled();
            // Descriptors and copied values are paired by index. This relies on
            // GraphicalProperties keeping the order of the source's descriptor list, with FontSize
            // first and ShowName second.
            for (var i = 0; i < target.GraphicalPropertyDescriptors.Count; i++)
            {
                target.GraphicalPropertyDescriptors[i].SetValue(StyleManager.GraphicalProperties[i]);
            }
            Assert.Equal((12, true), (target.FontSize, target.ShowName));

            // Reset must drop both the element and the snapshot to null, not to an empty list.
            StyleManager.Reset();
            Assert.Null(StyleManager.Element);
            Assert.Null(StyleManager.GraphicalProperties);
        }

        [Fact]
        public void ClipboardStoreFindsAssociatedElementsByIdAndSubElement()
        {
            // The store is static, so it is cleared first; otherwise items left by another test
            // could match these lookups.
            DiagramManagerClipboardStore.Clear();
            DiagramManagerClipboardStore.AddAssociatedElements(new[]
            {
                new GraphicalCopyItem("ID-1", null, "notice of component"),
                new GraphicalCopyItem("id-1", "port", "notice of port"),
                new GraphicalCopyItem("id-2", null, "other"),
            });

            // Lookups ignore case in both id and sub-element, so the "ID-1" item is found by
            // "id-1" and the "port" item by "PORT". A lookup without a sub-element returns only
            // the item stored with a null sub-element, not the port's item. A missing pair gives
            // an empty result, never null.
            Assert.Equal(new object[] { "notice of component" }, DiagramManagerClipboardStore.GetAssociatedElement("id-1"));
            Assert.Equal(new object[] { "notice of port" }, DiagramManagerClipboardStore.GetAssociatedElement("ID-1", "PORT"));
            Assert.Empty(DiagramManagerClipboardStore.GetAssociatedElement("id-2", "port"));

            // After Clear, even an id that had an item gives an empty result.
            DiagramManagerClipboardStore.Clear();
            Assert.Empty(DiagramManagerClipboardStore.GetAssociatedElement("id-2"));
        }

        [Fact]
        public void PreferencePageReadsAndWritesTheSettingsAndRefusesBadColours()
        {
            var tab = new PreferencesTab();
            try
            {
                // Colours are strings in #AARRGGBB form. The write is checked directly in
                // Settings.Default and then read back through GetPreference for the thickness.
                tab.SetPreference(PreferencesTab.PreferenceComponentFontColor, "#FF102030");
                tab.SetPreference(PreferencesTab.PreferenceConnectionThickness, 3);
                Assert.Equal("#FF102030", Settings.Default.AppearanceSwComponentFontColor);
                Assert.Equal(3, tab.GetPreference(PreferencesTab.PreferenceConnectionThickness));

                // Each rejected value breaks the form in one way: null, no leading '#', only six
                // hex digits, and a non-hex digit.
                foreach (var bad in new[] { null, "FF102030", "#102030", "#FF10203G" })
                {
                    Assert.Throws<PreferenceValueCannotBeSetException>(() => tab.SetPreference(PreferencesTab.PreferencePortInterfaceBorderColor, bad));
                }
                // An unknown name throws instead of returning null. The Distinct check proves that
                // no preference key is listed twice.
                Assert.Throws<PropertyNotFoundException>(() => tab.GetPreference("NoSuchPreference"));
                Assert.Equal(tab.Preferences.Length, tab.Preferences.Distinct().Count());
            }
            finally
            {
                // The reset runs in finally so the written colour never leaks into later tests
                // that read the same settings. The assert after it proves the reset reached
                // Settings.Default.
                tab.SetPreference(PreferencesTab.PreferenceResetToDefault, null);
            }
            Assert.NotEqual("#FF102030", Settings.Default.AppearanceSwComponentFontColor);
        }


        /// <summary>A diagram element as far as copying its style reads it: its graphical property descriptors.</summary>
        private class Styled : IStyleApplieable
        {
            /// <summary>
            /// Each descriptor closes over this instance with a setter and a getter, so SetValue on
            /// a descriptor writes straight into FontSize or ShowName.
            /// </summary>
            public Styled()
            {
                GraphicalPropertyDescriptors = new List<IGraphicalPropertyDescriptor>
                {
                    new NumericIntegerDescriptor(v => FontSize = v, () => FontSize, "FontSize", 1, 72),
                    new BooleanDescriptor(v => ShowName = v, () => ShowName, "ShowName"),
                };
            }

            public int FontSize { get; set; }
            public bool ShowName { get; set; }
            public bool IsObsolete => false;
            public List<IGraphicalPropertyDescriptor> GraphicalPropertyDescriptors { get; }
            /// <summary>
            /// The test applies a style by writing descriptor values itself. So the apply members
            /// throw, which makes any unexpected call fail, and CanApplyStyleFrom refuses.
            /// </summary>
            public void ApplyStyleFrom(IStyleApplieable element) => throw new System.NotSupportedException();
            public void ApplyStyleFrom(IReadOnlyList<object> graphicalPropertyDescriptorsValues) => throw new System.NotSupportedException();
            public bool CanApplyStyleFrom(IStyleApplieable element) => false;
        }
    }
}
