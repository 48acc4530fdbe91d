/*
 * Declares an empty public class with no members or behavior.
 */
namespace ConverterPresentation
{
    public class PresentationPlaceholder
    {
    }
}
