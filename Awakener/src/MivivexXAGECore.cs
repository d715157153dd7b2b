// Imported by the generated script bases; nothing in it is used.
namespace Mivivex.XAGE.Core
{
}
