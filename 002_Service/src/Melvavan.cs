namespace Melvavan
{
}
