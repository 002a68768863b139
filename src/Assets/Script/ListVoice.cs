/*
 * Sets up the shared list screen for voice entries and fills it with one tab's lines. start loads
 * voice textures, sets three tab captions and the icon table, then builds tab 0. chgTab maps tab 2
 * to textListA, tab 1 to textListB and tab 0 to textListC. It turns each non-empty line into a
 * ListData, putting the player's name in place of "[NAME]" and unlocking the entry from that
 * list's save flag at the entry's index. It records the unlocked and total counts on Parent.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class ListVoice : List
    {
        // Use this for initialization

        public ListVoice ()
        {

        }

        public override void start ()
        {
            Parent.lbg = Resources.Load ("List/bg_tile_voice") as Texture;

            Parent.custom2.label.normal.background = Resources.Load ("List/top_voice") as Texture2D;
            Parent.custom.label.font = Parent.mikaFont;

            Parent.ToolbarStrings = new string[] { "Friend", "Like", "Love" };

            // Slots 0 to 2 are the unlocked icons for the three lists and slot 3 is the locked
            // icon; the icon_index values set in chgTab index into this table.
            Parent.icon_tex [0] = Parent.TexFaceA;
            Parent.icon_tex [1] = Parent.TexFaceB;
            Parent.icon_tex [2] = Parent.TexFaceC;
            Parent.icon_tex [3] = Resources.Load ("List/menu_voice_off") as Texture;

            // The screen opens on tab 0, which reads textListC, not the first text asset.
            chgTab (0);

        }

        public override void chgTab (int _tab)
        {
            base.chgTab (_tab);
            int i = 0;
            // The unlocked count restarts for each tab; i counts only non-empty lines, so it is
            // both the save-flag index and the final total.
            Parent.list_open_num = 0;

            switch (_tab) {

            case 2:
                // Example: "a\n\nb\n" splits into "a", "", "b", "" and the blanks are skipped,
                // giving two entries at save indices 0 and 1 and list_all_num 2.
                string[] itemA = Parent.textListA.text.Split ('\n');
                foreach (string s in itemA) {

                    if (s.Equals (string.Empty))
                        continue;

                    ListData ld = new ListData ();
                    ld.name = s.Replace ("[NAME]", SaveData.Name);
                    // An unlocked entry gets this list's icon and adds to list_open_num; a locked
                    // one gets the shared slot 3 icon.
                    if (SaveData.GetMessageA (i)) {
                        ld.un_use = false;
                        ld.icon_index = 0;
                        Parent.list_open_num++;

                    } else {
                        ld.un_use = true;
                        ld.icon_index = 3;
                    }
                
                    Parent.messageList.Add (ld);
                    
                    i++;
                }
                Parent.list_all_num = i;
                break;
            case 1:
                string[] itemB = Parent.textListB.text.Split ('\n');
                foreach (string s in itemB) {
                    if (s.Equals (string.Empty))
                        continue;
                    
                    ListData ld = new ListData ();
                    ld.name = s.Replace ("[NAME]", SaveData.Name);
                    if (SaveData.GetMessageB (i)) {
                        ld.un_use = false;
                        ld.icon_index = 1;
                        Parent.list_open_num++;

                    } else {
                        ld.un_use = true;
                        ld.icon_index = 3;
                    }
                    
                    Parent.messageList.Add (ld);
                    
                    i++;
                }
                Parent.list_all_num = i;
                break;
            case 0:
                string[] itemC = Parent.textListC.text.Split ('\n');
                foreach (string s in itemC) {
                    if (s.Equals (string.Empty))
                        continue;
                    
                    ListData ld = new ListData ();
                    ld.name = s.Replace ("[NAME]", SaveData.Name);
                    if (SaveData.GetMessageC (i)) {
                        ld.un_use = false;
                        ld.icon_index = 2;
                        Parent.list_open_num++;
                    } else {
                        ld.un_use = true;
                        ld.icon_index = 3;
                    }
                    
                    Parent.messageList.Add (ld);
                    
                    i++;
                }
                Parent.list_all_num = i;
                break;
            }

        }
    }

}
