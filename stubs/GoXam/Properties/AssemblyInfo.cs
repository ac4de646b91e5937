// Stand-in for Northwoods GoXam, not the real one: the XAML namespace of the GoXam types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.nwoods.com/GoXam", "Northwoods.GoXam")]
[assembly: XmlnsDefinition("http://schemas.nwoods.com/GoXam", "Northwoods.GoXam.Model")]
[assembly: XmlnsDefinition("http://schemas.nwoods.com/GoXam", "Northwoods.GoXam.Tool")]
[assembly: XmlnsDefinition("http://schemas.nwoods.com/GoXam", "Northwoods.GoXam.Layout")]
[assembly: XmlnsPrefix("http://schemas.nwoods.com/GoXam", "go")]
