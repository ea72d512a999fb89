// Stand-in for the Xamarin.Mac frameworks Foundation and CoreGraphics: the Mac enum files only
// name these namespaces in using lines, so empty namespaces are all that is needed here.
namespace Foundation { }
namespace CoreGraphics { }
