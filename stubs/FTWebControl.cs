// Stand-in for the maker's FTWebControl library, which cannot be had here:
// the site's labels, literals and validators, with no behaviour of their own.
using System.Web.UI.WebControls;

namespace FTWebControl
{
    public class FTWebLabel : Label
    {
    }

    public class FTWebLiteral : Literal
    {
    }

    public class FTWebRequiredFieldValidator : RequiredFieldValidator
    {
    }

    public class FTWebRegularExpressionValidator : RegularExpressionValidator
    {
    }
}
