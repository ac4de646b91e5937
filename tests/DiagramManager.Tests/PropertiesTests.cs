/*
 * Checks that resource strings and setting defaults come through the generated accessors with
 * their expected values.
 */
using torneTec.SystemDesk.Components.DiagramManager.Properties;
using Xunit;

namespace DiagramManager.Tests
{
    public class PropertiesTests
    {
        [Fact]
        public void ResourcesAreReadFromTheEmbeddedResx()
        {
            Assert.Equal("Rename {0} {1}", Resource.RenameTransaction);
            Assert.Equal("PNG image (*.png)|*.png", Resource.ExportAsPngImageSaveFileDialogFilterText);
            // Only checks that this category name exists, not its text.
            Assert.NotNull(PropertyInspectorCategories.Lock);
        }

        [Fact]
        public void SettingsStartWithTheirDefaults()
        {
            Assert.True(Settings.Default.ShowIncompatibleConnections);
            Assert.Equal("#FF000000", Settings.Default.AppearanceSwComponentFontColor);
            Assert.Equal(1, Settings.Default.AppearanceSwConnectorThickness);
            // Reads the declared default from the setting's metadata rather than its current
            // value; the default is stored as a string, hence the cast.
            Assert.Equal("Center", (string)Settings.Default.Properties["AppearanceSwComponentHorizontalAlignment"].DefaultValue);
        }
    }
}
