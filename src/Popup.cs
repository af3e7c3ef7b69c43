/*
 * Draws an immediate-mode dropdown: a label that, when clicked, opens a scrollable list of
 * buttons, and the method returns true on the call in which a row is picked. The caller owns
 * showList, listEntry and scrollPosition. It must pass them back by ref on each GUI call, since
 * Popup keeps no state of its own.
 */
using UnityEngine;
using System;

public class Popup
{
    public delegate void ListCallBack();
 
    static int popupListHash = "PopupList".GetHashCode();
 
    // WARNING: WHEN USING THIS THE LIST DRAWS ON TOP OF EVERYTHING!!! MUST BE LAST
    // Assumption: The Popup cannot handle GUILayout functions!!! It wont fire!
    public static bool List(Rect position, Rect dropdown,
                            ref bool showList, ref int listEntry, GUIContent buttonContent,
                            object[] list, GUIStyle buttonStyle, Texture2D boxTexture, Rect texturePos, GUIStyle listStyle, Rect comboBoxListPos, Vector2 listItemSize, ref Vector2 scrollPosition)
    {
        // The fixed hash, together with call order, gives this control the same ID on every GUI
        // pass, so the hotControl taken on mouse down matches on mouse up.
        int controlID = GUIUtility.GetControlID(popupListHash, FocusType.Passive);
        bool done = false;
 
        switch (Event.current.GetTypeForControl(controlID))
        {
            case EventType.MouseDown:
                {
                    if (position.Contains(Event.current.mousePosition))
                    {
                        // Taking hotControl routes the following mouse events to this control
                        // until mouse up releases it.
                        GUIUtility.hotControl = controlID;
                        showList = true;
                    }
                    break;
                }
            case EventType.MouseUp:
                {
                    if (showList)
                    {}
                    // Releasing hotControl lets the other controls have mouse events again.
                    GUIUtility.hotControl = 0;
                    break;
                }
            
        }
 
        if (showList)
        {
            // Convert into a string[]
            string[] listContent = new string[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
				listContent[i] = list[i].ToString();
            }
			
			if(boxTexture != null)
			{
				GUI.DrawTexture(
            	texturePos,
                boxTexture);
			}
			
			// The viewport is one item tall while the content spans all rows; for example, 5 items
			// of height 30 give 150 units of content scrolled in a 30-unit view.
			Rect scrollrect = new Rect(comboBoxListPos.x, comboBoxListPos.y, listItemSize.x, listItemSize.y);
			Rect realScroll = new Rect(0, 0, listItemSize.x, list.Length*listItemSize.y);
			
			scrollPosition = GUI.BeginScrollView(scrollrect, scrollPosition, realScroll, false, false);
			
			
			Rect localpos = new Rect(0, 0, listItemSize.x, listItemSize.y);
			
			for(int i = 0; i < listContent.Length; i++)
			{
				// Only rows that overlap the visible band are drawn. With height 30 and a scroll
				// of 45, the rows at 30–60 and 60–90 pass, while the rows at 0–30 and 90–120 do
				// not.
				if(localpos.yMax >= scrollPosition.y && localpos.yMin <= scrollPosition.y + scrollrect.height)
				{
					bool buttonpressed = false;
					
					string newtext = listContent[i];
					
					if(i == listEntry)
					{
						buttonpressed = GUI.Button(localpos, newtext);
					}
					else
					{
						buttonpressed = GUI.Button(localpos, newtext);
					}
					
					if(buttonpressed && (Application.platform != RuntimePlatform.IPhonePlayer))
					{
					   Debug.Log("Player mouse-clicked on row " + i);
					}
					
					if(buttonpressed)
					{
						// The picked index goes back through listEntry, and done closes the list
						// at the end of this call.
						listEntry = i;
						done = true;
					}
				
				}
				
				// The offset advances for every row, drawn or not, so each row keeps its fixed
				// position in the content.
				localpos.y += listItemSize.y;
			}
			
			GUI.EndScrollView();
        }

        GUI.Label(position, buttonContent, buttonStyle);
 
        if (done) showList = false;
 
        return done;
    }
}
