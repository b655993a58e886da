// Stand-in for System.Web.Optimization, not served here: NinjectWebCommon only names it.
namespace System.Web.Optimization
{
}
