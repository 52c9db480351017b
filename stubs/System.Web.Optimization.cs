// Stand-in for the System.Web.Optimization package (bundling and minification), which no registry
// here serves. The views only import its namespace and use none of its types, so the namespace is
// all it holds.
namespace System.Web.Optimization
{
}
