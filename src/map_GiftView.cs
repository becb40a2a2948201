using System.Collections;
using System.Collections.Generic;
using BulletinTool;
using UnityEngine;
/// <summary>
/// Lists the user's gifts as banners. On enable, it clears old banners, shows the "no gift" text
/// and a loading panel, and requests all gifts over HTTP. A successful DES-decrypted reply is
/// turned into map_GiftBannerData items, which the showBanner coroutine adds one at a time with a
/// shrinking delay. It then resizes the container to fit. The BulletinController is added once, in
/// View_Init, and reused on later opens.
/// </summary>
public class map_GiftView : map_baseBackView
{
    public Transform nonGiftText;
    public Transform bannerPrent;
    public BulletinConfig bulletinConfig;
    public BulletinBanner bannerPrefab;
    BulletinController bulletinController;
    public string bannerTabel = "giftBanner";
    public override void View_Init()
    {
        base.View_Init();
        // The guard keeps repeated View_Init calls from adding a second controller component.
        if (bulletinController == null)
        {
            bulletinController = gameObject.AddComponent<BulletinController>();
            bulletinController.SetInfo(bulletinConfig, bannerPrefab, bannerPrent);
        }

    }
    public override void View_Enable()
    {
        base.View_Enable();

        updateBanner();
    }
    public void updateBanner()
    {
        bulletinController.ClearBanner();
        // The "no gift" text stays visible unless showBanner later receives at least one entry.
        nonGiftText.gameObject.SetActive(true);

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.3f, false);

        map_GameManager.Instance.httpManager.Http_getAllPocket(
          (HttpRespondData data) =>
          {
              SingletonUI<LoadingPanel>.Instance.Close();

              string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
              List<map_GiftBannerData> bds = new List<map_GiftBannerData>();
              FJsonData jsondata = FJsonData.CreateData(result);
              // All three checks must pass: flag "1", a bannerTabel that the config marks as a
              // banner, and a "result" key. Otherwise no banners are added and the empty text
              // remains.
              if (jsondata.flag == "1" && bulletinConfig.IsBanner(bannerTabel) && jsondata.ContainsKey("result"))
              {

                  jsondata.GetValueOfList("result").ForEach((object da) =>
                  {
                      var dd = da as Dictionary<string, object>;

                      map_GiftBannerData gbd = new map_GiftBannerData();
                      // Each entry must contain all five keys; the dictionary indexer throws on a
                      // missing one.
                      gbd.code = dd["code"].ToString();
                      gbd.enable = dd["enable"].ToString();
                      gbd.last_time = dd["last_time"].ToString();
                      gbd.prize_id = dd["prize_id"].ToString();
                      gbd.customer_id = dd["customer_id"].ToString();
                      bds.Add(gbd);

                  });
                  // Stopping the running coroutine by name first keeps a previous batch from
                  // adding banners between the ones of this batch.
                  this.StopCoroutine("showBanner");

                  bulletinController.ClearBanner();
                  StartCoroutine("showBanner", bds);
              }
          },
        map_GameManager.Instance.httpErr);
    }

    IEnumerator showBanner(List<map_GiftBannerData> data)
    {
        if (data.Count > 0)
        {

            nonGiftText.gameObject.SetActive(false);
        }
        // Start delay is 0.01 s per entry plus 0.1, capped at 0.25: 5 entries give 0.15, 20 give
        // 0.3 and are capped to 0.25.
        float dTime = data.Count * 0.01f + 0.1f;
        dTime = dTime > 0.25f ? 0.25f : dTime;
        foreach (map_GiftBannerData bd in data)
        {
            var bannerConfig = bulletinConfig.GetBannerConfig(bannerTabel);
            bannerConfig.other = bd;
            bulletinController.AddBanner(bannerConfig);

            yield return new WaitForSeconds(dTime);
            // Each later delay moves halfway toward 0.05: 0.15, then 0.1, then 0.075.
            dTime = Mathf.Lerp(dTime, 0.05f, 0.5f);
        }
        // Height is (prefab height + 40) per entry, and width stays 0: a 100-high prefab with 3
        // entries gives 420.
        bannerPrent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, bannerPrefab.transform.GetComponent<RectTransform>().sizeDelta.y + 40) * data.Count;
        yield return 0;
    }


}
