/*
 * Serializable banner data. Each BannerConfig ties a bannerTable name to a behaviour type name, an
 * optional sprite and an arbitrary payload in other. A BulletinConfig asset holds an array of
 * these and looks them up by name with linear scans.
 */
using System;
using UnityEngine;
namespace BulletinTool
{
    [Serializable]
    public class BannerConfig
    {
        [Tooltip("标签不可重复，用于与行为绑定")]
        public string bannerTable;
        public string behaviourPath;
        public Sprite bannerImg;
        public System.Object other;
    }
    [Serializable]
    public class BulletinConfig : ScriptableObject
    {
        public string ConfigName;
        public BannerConfig[] bannerList;

        /// <summary>
        /// Returns true on the first entry whose bannerTable equals the argument, and false when
        /// bannerList is null or nothing matches.
        /// </summary>
        public bool IsBanner(string bannerTabel)
        {
            if (bannerList != null)
            {
                foreach (BannerConfig config in bannerList)
                {
                    if (config.bannerTable.Equals(bannerTabel))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first matching entry, so later duplicates cannot be reached; returns null
        /// when none matches. The result is the asset's own object, so writes to it, such as
        /// setting other, are seen by every later lookup.
        /// </summary>
        public BannerConfig GetBannerConfig(string bannerTable)
        {
            if (bannerList != null)
            {
                foreach (BannerConfig config in bannerList)
                {
                    if (config.bannerTable.Equals(bannerTable))
                    {
                        return config;
                    }
                }
            }
            return null;
        }

    }
}
