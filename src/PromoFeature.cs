/*
 * Rotates a promo banner: at a fixed interval it picks a random promo game, shows its icon and
 * keeps that game's store link, which PromoClick opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoFeature : MonoBehaviour {
    public List<PromoGame> promoGames = new List<PromoGame>();
    public Image promoIcon;

    public Sprite skippedGame;
    private string promoLink;
    private string promoName;
    public float repeatRate = 5f;
    
    private void Start() {
        // repeatRate is read once here, so changing it later does not change the interval.
        InvokeRepeating("Repeat", 0.1f, repeatRate);
    }
    private void Repeat() {
        var index = 0;
        // Redraws while the pick's icon name matches skippedGame's, so at least one entry must use
        // another icon.
        do {
            index = Random.Range(0, promoGames.Count);
        } while (promoGames[index].Icon.name == skippedGame.name);

        promoIcon.sprite = promoGames[index].Icon;
        promoLink = "https://play.google.com/store/apps/details?id=" + promoGames[index].Package;
        promoName = promoGames[index].Name;
    }

    public void PromoClick() {
        Application.OpenURL(promoLink);
    }
}
