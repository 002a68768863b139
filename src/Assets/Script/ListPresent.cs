/*
 * Lists owned presents. start sets tab labels by language, rebuilds Common.Dresses via AddList,
 * and shows tab 0. AddList walks the Common.DressList JSON and keeps only dresses whose
 * "Dress<item_id>" save flag is set. In chgTab, tab 0 lists those dresses with their textures, tab
 * 1 shows a cake entry when SaveData.Cake is positive, and other tabs stay empty after the base
 * clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
  public class ListPresent : List
    {
      public ListPresent()
      {
      }

      // ドレスを持っていたら表示する
      private void AddList() {
        foreach (IDictionary dress_list_json in Common.DressList) {
          IList dress_array = dress_list_json ["dress"] as IList;
          foreach (IDictionary dress_item in dress_array) {
            // The JSON number is boxed as long. Unboxing to long first is required, because a
            // direct (int) cast of a boxed long throws InvalidCastException.
            int dress_number = (int)(long)dress_item ["item_id"];
            string save_word = "Dress" + dress_number;
            if (SaveData.GetFlag(save_word)) {
              Common.Dress dre = new Common.Dress((uint)(long)dress_item ["item_id"], 0,
                                                  (string)dress_item ["item_value"],
                                                  0, (string)dress_item ["item_comment"]);
              Common.Dresses.Add(dre);
            }
          }
        }
      }

      public override void start()
      {
        if (Common.GetLanguage().Equals("Japanese")) {
          Parent.ToolbarStrings = new string[] {"服", "アイテム", "髪色"};
        } else {
          Parent.ToolbarStrings = new string[] {"Dress", "Item", "Hair"};
        }
        Parent.lbg = (Texture)Resources.Load("List/bg_tile_present");
        Parent.custom2.label.normal.background = (Texture2D)Resources.Load("List/top_persent");
        Common.Dresses.Clear();
        AddList();
        chgTab(0);
      }

      public override void chgTab(int _tab)
      {
        int id = 0;
        base.chgTab(_tab);
        switch (_tab) {
        case 0:
          // 服リスト作成
          Parent.icon_tex[1] = (Texture)Resources.Load("List/pre_a2");
          foreach (Common.Dress dre in Common.Dresses) {
            ListData data = new ListData();
            data.name = dre.name;
            data.save_key = "Dress" + dre.category;
            data.id = (int)dre.category;
            data.price = dre.price;
            data.icon_index = id;
            // The texture is chosen by the dress category, which is its item_id. It is stored at
            // slot id so icon_index points at it.
            Parent.icon_tex[id] = (Texture)Resources.Load("List/pre_a" + dre.category);
            Debug.Log("data:" + data.icon_index);
            Parent.messageList.Add(data);
            id ++;
          }
          break;
        case 1:
          // アイテムリスト作成
          if (SaveData.Cake > 0) {
            string name = Common.GetItemName("cake", 1);
            ItemListData data = new ItemListData(); // ケーキ
            // For example, Cake 3 appends " ×3" to the item name.
            string com = " ×" + SaveData.Cake;
            data.name = name + com;
            data.save_key = "item_cake";
            // Both id and price are -1, unlike dress entries, which carry the item id and price.
            data.id = -1;
            data.price = -1;
            Parent.icon_tex[id] = (Texture)Resources.Load("List/item_cake");
            Parent.messageList.Add(data);
            id ++;
          }
          break;
        }
      }
    }
}
