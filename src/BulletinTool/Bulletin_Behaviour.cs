/*
 * Builds a vertical list of clickable banners from configuration. BulletinController instantiates
 * the BulletinBanner prefab under a content transform for each BannerConfig. BulletinBanner.Init
 * resolves the config's behaviourPath by reflection to a type implementing BannerInterface,
 * creates it and lets it set itself up, then forwards button clicks to it. A banner whose Init
 * fails is destroyed; a successful one is kept in bannerList and grows the content height by its
 * own height. clickBehaviour is a sample behaviour that logs its banner's bannerTable on click.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
namespace BulletinTool
{
    /// <summary>
    /// banner prefab
    /// </summary>
    [DisallowMultipleComponent]
    public class BulletinBanner : MonoBehaviour
    {
        /// <summary>
        /// banner相关Component
        /// </summary>
        public Button bannerBtn;
        public Image bannerImage;
        /// <summary>
        /// banner相关信息:
        /// bannerBehaviour: 行为脚本。通过反射构建banner行为，行为类需继承自bannerInterface
        /// bannerConfig : banner初始化配置
        /// controller : 对应控制器
        /// </summary>
        [HideInInspector]
        public BannerConfig bannerConfig;
        [HideInInspector]
        public BulletinController controller;
        [HideInInspector]
        public string bannerTable;
        BannerInterface bannerBehaviour;
        /// <summary>
        /// Returns false as soon as bannerBtn is missing or the behaviour type cannot be built, and
        /// adds no click listener in those cases. The config and bannerTable are stored before the
        /// type check, so they are set even when Init fails.
        /// </summary>
        public bool Init(BannerConfig config)
        {
            if(bannerBtn == null){
                return false;
            }

            this.bannerConfig = config;
            bannerTable = config.bannerTable;
            // Type.GetType gives null when the name cannot be resolved, and IsAssignableFrom(null)
            // is false, so an unknown path also takes the false branch.
            Type behaviourType = Type.GetType(config.behaviourPath);
            if (!typeof(BannerInterface).IsAssignableFrom(behaviourType))
            {
                return false;
            }
            bannerBehaviour = Activator.CreateInstance(behaviourType) as BannerInterface;
            
            // Runs before the sprite and click listener are set. The behaviour can already read
            // bannerConfig and bannerTable here, and AddBanner has set controller before calling
            // Init.
            bannerBehaviour.onInitBanner(this);

            if(bannerImage != null&&config.bannerImg!=null){
                bannerImage.sprite = config.bannerImg;
            }

            // The listener is attached only after setup succeeded, so a failed banner never
            // forwards clicks to a missing behaviour.
            bannerBtn.onClick.AddListener(OnClick);
            return true;
        }
        public void OnClick()
        {
            bannerBehaviour.onClickBanner();
        }
    }
}

/// <summary>
/// banner test
/// </summary>
#region bannerTest
namespace BulletinTool
{
    public class clickBehaviour : BannerInterface
    {
        public string name;
        public void onClickBanner()
        {
            Debug.Log("<color=yellow>clickBehaviour : <color/> Click " + name);
        }
        public void onInitBanner(BulletinBanner banner)
        {
            name = banner.bannerTable;
        }
    }
}
#endregion
namespace BulletinTool
{
    public class BulletinController : MonoBehaviour
    {
        public BulletinBanner BannerPorfab;
        public UnityEngine.Transform BannerConent;
        public BulletinConfig Bulletin;

        [HideInInspector]
        public List<BulletinBanner> bannerList = new List<BulletinBanner>();
        #region unity run front feature
        /// <summary>
        /// Each argument replaces its field only when non-null, so a caller can change one setting
        /// and keep the others.
        /// </summary>
        public void SetInfo(BulletinConfig bulletinconfig = null, BulletinBanner bulletinBannerProfab = null, Transform bannerParent = null)
        {
            if (bulletinBannerProfab != null)
            {
                BannerPorfab = bulletinBannerProfab;
            }

            if (bannerParent != null)
            {
                BannerConent = bannerParent;
            }

            if (bulletinconfig != null)
            {
                Bulletin = bulletinconfig;
            }
        }
        /// <summary>
        /// Expects BannerPorfab and BannerConent to be set, with BannerConent a RectTransform. On
        /// success the content height grows by the new banner's height; for example, three banners
        /// 120 units high add 360.
        /// </summary>
        public void AddBanner(BannerConfig bannerConfig)
        {
            BulletinBanner bannerBehaviour = Instantiate<BulletinBanner>(BannerPorfab, BannerConent);
            bannerBehaviour.controller = this;
            if (bannerBehaviour.Init(bannerConfig))
            {
                bannerList.Add(bannerBehaviour);
                (BannerConent as RectTransform).sizeDelta += new Vector2(0, (bannerBehaviour.transform as RectTransform).sizeDelta.y);
            }
            else
            {
                // A failed banner is destroyed at once, so it neither stays visible nor adds
                // height.
                Debug.Log("<color=yellow>BulletinController : </color>banner behaviour构建失败" + bannerConfig.bannerTable);
                Destroy(bannerBehaviour.gameObject);
            }
            
        }
        /// <summary>
        /// Clears the old banners and resets the content height to zero while keeping its width. It
        /// then adds one banner per name that Bulletin knows. Unknown names are skipped, and a name
        /// listed twice yields two banners.
        /// </summary>
        public void CreateBannerList(string[] bannerTables)
        {
            if (bannerList != null && bannerList.Count > 0)
            {
                ClearBanner();
            }
            (BannerConent as RectTransform).sizeDelta = new Vector2((BannerConent as RectTransform).sizeDelta.x, 0);
            foreach (string table in bannerTables)
            {
                if (Bulletin.IsBanner(table))
                {
                    BannerConfig config = Bulletin.GetBannerConfig(table);
                    AddBanner(config);
                }
            }
        }
        public void ClearBanner()
        {
            if (bannerList == null || bannerList.Count == 0)
            {
                return;
            }

            // Unity defers Destroy to the end of the frame, but the list is emptied right away.
            // The content height is not touched here; CreateBannerList resets it separately.
            for (int i = bannerList.Count - 1; i >= 0; i--)
            {
                Destroy(bannerList[i].gameObject);
            }

            bannerList.Clear();
        }
        #endregion

        #region unity run back feature
        /// <summary>
        /// Destroys the GameObject that carries this controller.
        /// </summary>
        public void DestoryBulletin()
        {
            Destroy(this.gameObject);
        }

        #endregion
    }
}
