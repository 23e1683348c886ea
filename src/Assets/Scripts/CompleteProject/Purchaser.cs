/*
 * Runs in-app purchases for seven packs. Start2 records the pack index, initializes the store once
 * with every product ID, and buys as soon as a store controller exists. ProcessPurchase maps the
 * bought product back to its index, grants stones, rings or items through the battle manager,
 * raises the ad setting, saves, and shows a success popup. OnPurchaseFailed shows an error popup
 * in the player's language.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    //課金（ショップ8～14番 → パック0～6）
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public GameObject kakin_ok_def;
        public GameObject kakin_error_def;

        //0:初心者パック 1～6:プリンセスストーン(Util.kakin_daiya 0～5)
        static string[] PRODUCT_ID = { "kakin_syosinsya", "kakin_daiya1", "kakin_daiya2", "kakin_daiya3", "kakin_daiya4", "kakin_daiya5", "kakin_daiya6" };

        //エクスカリバー（タップダメージ・仲間のダメージ）
        const int EXCALIBUR_NO = 27;

        private IStoreController store_controller;
        private int pack_no;

        public void Start2(int no)
        {
            // pack_no must be set before initializing, because OnInitialized buys whatever pack_no
            // holds when it runs.
            pack_no = no;

            if (store_controller == null)
            {
                ConfigurationBuilder builder = new ConfigurationBuilder();
                for (int i = 0; i < PRODUCT_ID.Length; i++)
                {
                    builder.AddProduct(PRODUCT_ID[i]);
                }
                UnityPurchasing.Initialize(this, builder);
            }
            else
            {
                // Later calls reuse the stored controller and buy straight away.
                buyProduct();
            }
        }

        void buyProduct()
        {
            store_controller.InitiatePurchase(store_controller.WithID(PRODUCT_ID[pack_no]));
        }

        public void OnInitialized(IStoreController controller)
        {
            store_controller = controller;
            buyProduct();
        }

        //購入完了
        public void ProcessPurchase(Product product)
        {
            // The product's index picks the branch: 0 is the starter pack, and 1–6 read the Util
            // stone arrays at no - 1.
            int no = Array.IndexOf(PRODUCT_ID, product.id);

            BattleManager bm = BattleManager.getInstance();
            SaveData save_data = bm.getSaveData();

            if (no == 0)
            {
                //初心者パック：ストーン500+500、転生リング300、エクスカリバー
                bm.addDaia(1000);
                // Only 500 of the 1000 stones granted count toward kakin_cnt and kakin_total_cnt.
                save_data.kakin_cnt += 500;
                save_data.kakin_total_cnt += 500;
                bm.addKakera(300);

                save_data.item_lv[EXCALIBUR_NO] = save_data.item_lv[EXCALIBUR_NO] + 1;
                // The Excalibur menu entry is added only on the purchase that brings its level to
                // 1.
                if (save_data.item_lv[EXCALIBUR_NO] == 1)
                {
                    bm.addItemMenu(EXCALIBUR_NO);
                }
                bm.setKoukaParam();
                bm.setItemInfo();
                bm.setItemMenu(EXCALIBUR_NO);
                bm.setHituyouKakeraCnt();
                bm.setHimeMenuAll();
                bm.setNakamaMenuAll();

                save_data.syosinsya_kakin = 1;
                save_data.syosinsya_date = DateTime.Now;
            }
            else
            {
                //購入分はkakin_cnt、プレゼント分は無償
                bm.addDaia(Util.kakin_daiya1[no - 1] + Util.kakin_daiya2[no - 1]);
                // Example: pack 3 grants kakin_daiya1[2] + kakin_daiya2[2] stones but adds only
                // kakin_daiya1[2] to the paid counters.
                save_data.kakin_cnt += Util.kakin_daiya1[no - 1];
                save_data.kakin_total_cnt += Util.kakin_daiya1[no - 1];

                //2～4:広告削除(動画広告はオプション) 5～6:広告削除(動画広告スキップ)
                if (no >= 5)
                {
                    save_data.banner_kbn = 2;
                }
                else if (no >= 2 && save_data.banner_kbn == 0)
                {
                    // banner_kbn only rises: packs 5–6 set it to 2, and packs 2–4 set 1 only from
                    // 0, so a 2 is never lowered.
                    save_data.banner_kbn = 1;
                }
            }

            bm.saveComit();

            GameObject obj = Instantiate(kakin_ok_def);
            obj.GetComponent<KakinOk>().setParam(no);
        }

        //購入失敗
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            GameObject obj = Instantiate(kakin_error_def);
            // gengo_kbn 1 picks the Japanese message, and any other value gets English.
            if (BattleManager.getInstance().getSaveData().gengo_kbn == 1)
            {
                obj.GetComponent<KakinError>().setStr("購入できませんでした。");
            }
            else
            {
                obj.GetComponent<KakinError>().setStr("Purchase failed.");
            }
        }
    }
}
