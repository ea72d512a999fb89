// Stand-in for the maker's hidden string table (a.bc). Its real values are hidden and are not
// decoded here: every method returns an opaque token, its own name, so each string stays distinct
// and hidden. Results that rest on a hidden string's meaning are opaque or fail.
namespace a
{
	internal static class bc
	{
		internal static string 얍() => nameof(얍);
		internal static string 얐() => nameof(얐);
		internal static string 양() => nameof(양);
		internal static string 얒() => nameof(얒);
		internal static string 얓() => nameof(얓);
		internal static string 얔() => nameof(얔);
		internal static string 얕() => nameof(얕);
		internal static string 얗() => nameof(얗);
		internal static string 얙() => nameof(얙);
		internal static string 얛() => nameof(얛);
		internal static string 얜() => nameof(얜);
		internal static string 얠() => nameof(얠);
		internal static string 얡() => nameof(얡);
		internal static string 얢얢() => nameof(얢얢);
		internal static string 얢얼() => nameof(얢얼);
		internal static string 얢엁() => nameof(얢엁);
		internal static string 얢엫() => nameof(얢엫);
		internal static string 얢엱() => nameof(얢엱);
		internal static string 얣() => nameof(얣);
		internal static string 얤() => nameof(얤);
		internal static string 얦() => nameof(얦);
		internal static string 얯() => nameof(얯);
		internal static string 얰() => nameof(얰);
		internal static string 어() => nameof(어);
		internal static string 얷() => nameof(얷);
		internal static string 언() => nameof(언);
		internal static string 얺() => nameof(얺);
		internal static string 얾() => nameof(얾);
		internal static string 엁얍() => nameof(엁얍);
		internal static string 엁얒() => nameof(엁얒);
		internal static string 엁얓() => nameof(엁얓);
		internal static string 엁얚() => nameof(엁얚);
		internal static string 엁얥() => nameof(엁얥);
		internal static string 엁얰() => nameof(엁얰);
		internal static string 엁얳() => nameof(엁얳);
		internal static string 엁어() => nameof(엁어);
		internal static string 엁얷() => nameof(엁얷);
		internal static string 엁엃() => nameof(엁엃);
		internal static string 엁엄() => nameof(엁엄);
		internal static string 엁엌() => nameof(엁엌);
		internal static string 엁엎() => nameof(엁엎);
		internal static string 엁에() => nameof(엁에);
		internal static string 엁엑() => nameof(엁엑);
		internal static string 엁엒() => nameof(엁엒);
		internal static string 엁엕() => nameof(엁엕);
		internal static string 엁엖() => nameof(엁엖);
		internal static string 엁엚() => nameof(엁엚);
		internal static string 엁엛() => nameof(엁엛);
		internal static string 엁엣() => nameof(엁엣);
		internal static string 엁엤() => nameof(엁엤);
		internal static string 엁엮() => nameof(엁엮);
		internal static string 엁옅() => nameof(엁옅);
		internal static string 엁옉() => nameof(엁옉);
		internal static string 엂() => nameof(엂);
		internal static string 엄() => nameof(엄);
		internal static string 엇() => nameof(엇);
		internal static string 엋() => nameof(엋);
		internal static string 엌() => nameof(엌);
		internal static string 엑() => nameof(엑);
		internal static string 엒() => nameof(엒);
		internal static string 엓() => nameof(엓);
		internal static string 엕() => nameof(엕);
		internal static string 엗() => nameof(엗);
		internal static string 엚() => nameof(엚);
		internal static string 엤() => nameof(엤);
		internal static string 엥() => nameof(엥);
		internal static string 엪() => nameof(엪);
		internal static string 여() => nameof(여);
		internal static string 열() => nameof(열);
		internal static string 엵() => nameof(엵);
		internal static string 엷() => nameof(엷);
		internal static string 엺() => nameof(엺);
		internal static string 엻() => nameof(엻);
		internal static string 엾() => nameof(엾);
		internal static string 엿() => nameof(엿);
		internal static string 였() => nameof(였);
		internal static string 영() => nameof(영);
		internal static string 옃() => nameof(옃);
		internal static string 옇() => nameof(옇);
	}
}
