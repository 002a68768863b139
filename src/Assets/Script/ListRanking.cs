/*
 * Shows the ranking. start loads four rank badges and tab labels. chgTab calls
 * Parent.ServerCommand for the tab, then copies ranking_name and ranking_value into entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
  public class ListRanking : List
  {
    public ListRanking()
    {
    }

    public override void start() {
      Parent.lbg = (Texture)Resources.Load("List/bg_tile_rank");
      Parent.custom2.label.normal.background = (Texture2D)Resources.Load("List/top_rank");
      Parent.icon_tex[0] =  (Texture2D)Resources.Load("List/bottun_Ranking_1");
      Parent.icon_tex[1] =  (Texture2D)Resources.Load("List/bottun_Ranking_2");
      Parent.icon_tex[2] =  (Texture2D)Resources.Load("List/bottun_Ranking_3");
      Parent.icon_tex[3] =  (Texture2D)Resources.Load("List/bottun_Ranking_etc");
      Parent.ToolbarStrings = new string[] {"Week", "Total", ""};
      chgTab(0);
    }

    public override void chgTab(int _tab) {
      base.chgTab(_tab);
      // リスト作成
    int id = 0;
      // The names and values are read from the parent immediately after this call returns.
      Parent.ServerCommand(_tab);

      Parent.messageList.Clear ();
      foreach(string name in Parent.ranking_name) {
        ListData data = new ListData();
        data.name = name;
        data.un_use = false;
        data.icon_index = id;
        // The first three ranks get their own badge, and all later ranks share slot 3. For
        // example, the fifth entry, id 4, uses 3.
        if (data.icon_index > 3) {
          data.icon_index = 3;
        }
        // Indexed in step with ranking_name, so ranking_value needs at least as many elements.
        data.price = Parent.ranking_value[id];
        Parent.list_open_num = 0;
        Parent.messageList.Add(data);
        id ++;
      }
      Parent.list_all_num = id;
    }
  }
}
