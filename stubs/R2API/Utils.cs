// Stand-in for R2API.Utils: the namespace the mod imports; none of its reflection helpers is called.
namespace R2API.Utils
{
}
