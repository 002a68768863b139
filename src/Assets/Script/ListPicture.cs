/*
 * Builds the picture list. start picks tab labels by Common.lang, loads textures, adds entries for
 * the current toolbar category, and loads 21 thumbnails into icon_tex. chgTab rebuilds the entries
 * for a tab, with icon_index offset by 7 per tab.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
  public class ListPicture : List
  {
    public ListPicture()
    {
    }

    public override void start()
    {
      if (Common.lang.Equals("Japanese")) {
        Parent.ToolbarStrings = new string[] {"朝", "夕", "夜"};
      } else {
        Parent.ToolbarStrings = new string[] {"morning", "evening", "night"};
      }
      Parent.lbg = (Texture)Resources.Load("List/bg_tile_picture");
      Parent.custom2.label.normal.background = (Texture2D)Resources.Load("List/top_picture");
      
      Common.Pictures.Clear();
      int sel = 0;
      foreach (Common.Picture pic in Common.Pictures) {
        if (Parent.SelectedToolbar == pic.category) {
          ListData data = new ListData();
          data.name = pic.name;
          data.save_key = "Picture" + pic.name;
          data.price = pic.price;
          data.icon_index = sel;
          Parent.messageList.Add(data);
          sel ++;
        }
      }
      for (int i = 0; i < 21; i++) {
        string[] c = {"m", "e", "n"};
        // i%7 picks the picture and i/7 picks the tab letter. For example, i = 9 loads
        // "List/pic_02_e" into slot 9.
        string re = "List/pic_0" + (i%7) + "_" + c[i/7];
        Parent.icon_tex[i] = (Texture)Resources.Load(re);
      }
    }

    public override void chgTab(int _tab) {
      base.chgTab(_tab);
      // リスト作成
      int id = 0;
      foreach (Common.Picture pic in Common.Pictures) {
        if (_tab == pic.category) {
          ListData data = new ListData();
          data.name = pic.name;
          data.save_key = "Picture" + pic.name;
          data.price = pic.price;
          // For example, the third picture of tab 1 gets 2 + 7 = 9, matching the thumbnail slot
          // filled in start. This fits up to 7 pictures per category.
          data.icon_index = id + 7 * _tab;
          Parent.messageList.Add(data);
          id ++;
        }
      }
    }
  }
}
