// Stand-in for System.Web.Optimization, which no registry here serves: NinjectWebCommon only names it.
namespace System.Web.Optimization
{
}
