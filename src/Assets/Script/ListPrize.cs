/*
 * Shows receivable prizes. start sets textures and calls chgTab(0). chgTab adds a weekly ranking
 * entry when SaveData.Ranking is positive; otherwise it adds a single placeholder with price 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
  public class ListPrize : List
  {
    public ListPrize()
    {
    }

    public override void start()
    {
      Parent.lbg = (Texture)Resources.Load("List/bg_tile_prize");
      Parent.custom2.label.normal.background = (Texture2D)Resources.Load("List/top_prize");
      Parent.icon_tex[0] = Parent.TexPrizeOff;
      Parent.icon_tex[1] = Parent.TexPrizeOn;
      chgTab(0);
    }

    public override void chgTab(int _tab) {
      base.chgTab(_tab);
      // リスト作成
      int id = 0;
      if (SaveData.Ranking > 0) {
        // ランキングに入っていたら
        ListData data = new ListData();
        // For example, rank 1 gives 100 points and rank 3 gives 80.
        int rank_point = (11 - SaveData.Ranking) * 10;
        data.name = "週間ランキング" + SaveData.Ranking + "位\n" + rank_point + "ポイント\n[受取期限:1週間]";
        data.icon_index = 1;
        data.type = 1; // ランキング
        data.price = rank_point;
        Parent.messageList.Add(data);
        id ++;
      }

      // リストに1つも入らなかったとき
      if (id == 0) {
        ListData data = new ListData();
        data.name = "受け取れるプライズがありません";
        data.un_use = false;
        data.icon_index = 0;
        data.price = 0;
        Parent.list_open_num = 0;
        Parent.messageList.Add(data);
        id ++;
      }
      // list_all_num counts the ranking entry or the placeholder, so it is 1 either way.
      Parent.list_all_num = id;
    }
  }
}
