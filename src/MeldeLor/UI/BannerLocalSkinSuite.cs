/*
 * Skins a Banner built by BannerCreator: the Rbtn and Lbtn arrows under ThumbView get the next and
 * preview assets through one ImageLocalSkinSuite, then the Pagination child gets its own skin.
 */
using MeldeLor.UI.Skin.Core;
using UnityEngine;

namespace MeldeLor.UI
{
  public class BannerLocalSkinSuite : ISkinSuite
  {
    public string DefaultIdentifier{ get; set; } = "Banner_@1x";

    public BannerSkinDefine BannerSkinDefine { get; set; } = new BannerSkinDefine();

    public void Apply(GameObject target)
    {
      ImageSkinDefine imgDefine = new ImageSkinDefine();
      ImageLocalSkinSuite imgLocalSkin = new ImageLocalSkinSuite()
      {
        DefaultIdentifier=DefaultIdentifier,
        ImageSkinDefine=imgDefine
      };
      // These paths match the names BannerCreator gives the arrow buttons; if either is missing,
      // Find returns null and .gameObject throws.
      var lobj = target.transform.Find("ThumbView/Lbtn").gameObject;
      var robj = target.transform.Find("ThumbView/Rbtn").gameObject;
      imgDefine.AssetName = this.BannerSkinDefine.BannerNextviewNormal;
      imgLocalSkin.Apply(robj);
      imgDefine.AssetName = this.BannerSkinDefine.BannerPreviewNormal;
      imgLocalSkin.Apply(lobj);
      var pobj = target.transform.Find("Pagination").gameObject;
      PaginationSkinDefine paginDefine = new PaginationSkinDefine();
      PaginationLocalSkinSuite paginLocal = new PaginationLocalSkinSuite();
      paginLocal.Apply(pobj);
    }
  }
}
