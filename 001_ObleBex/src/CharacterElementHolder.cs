public class CharacterElementHolder
{
}
