namespace Dralalio.L1
{
}
