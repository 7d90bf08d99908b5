/*
 * Splits a parser error message into a display message, a bundle entry index and an element path
 * by searching for fixed text markers.
 */
namespace SolneNix.Fhir.Data.Serializers;
public class ParseDataError {
    public int Index { get; set; }
    public string DisplayMessage { get; set; }
    public string Element { get; set; }

    public static ParseDataError CreateParseDataError(string error) {
        try {
            var resultError = new ParseDataError();

            const string mainMessageIndex = ". At ";
            const string elementIndexMarker = ".entry[";
            const string elementNameIndexMarker = "resource.";

            // Extract main message
            var lastIndex = error.IndexOf(mainMessageIndex);
            if (lastIndex != -1) {
                resultError.DisplayMessage = error.Substring(0, lastIndex);
            }

            // Extract element
            lastIndex = error.IndexOf(elementIndexMarker);
            if (lastIndex != -1) {
                var elementIndex = error.Substring(lastIndex + elementIndexMarker.Length, error.Length - (lastIndex + elementIndexMarker.Length));
                var elementIndexEndMarker = elementIndex.IndexOf(']');
                if (elementIndexEndMarker != -1) {
                    elementIndex = elementIndex.Substring(0, elementIndexEndMarker);
                    // ToIntDef receives -1 as the fallback for a non-numeric index; without an
                    // entry marker, Index stays 0.
                    resultError.Index = Common.Helpers.String.ToIntDef(elementIndex, -1);

                    // Extract element name
                    lastIndex = error.IndexOf(elementNameIndexMarker);
                    if (lastIndex != -1) {
                        var elementName = error.Substring(lastIndex + elementNameIndexMarker.Length, error.Length - (lastIndex + elementNameIndexMarker.Length));
                        var elementNameIndexEndMarker = elementName.IndexOf(',');
                        if (elementNameIndexEndMarker != -1) {
                            resultError.Element = elementName.Substring(0, elementNameIndexEndMarker);
                        }
                    }
                }
            }

            return resultError;
        } catch {
            return null;
        }
    }
}
