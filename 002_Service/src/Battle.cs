namespace Battle
{
}
