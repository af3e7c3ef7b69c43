// Stand-in for the UI library (EZ GUI): UITextField, a text box the user types into (the host sets Text).
public class UITextField : SpriteText
{
}
