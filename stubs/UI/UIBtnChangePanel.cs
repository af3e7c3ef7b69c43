// Stand-in for the UI library (EZ GUI): UIBtnChangePanel, a button that changes panel.
public class UIBtnChangePanel : UIButton
{
}
