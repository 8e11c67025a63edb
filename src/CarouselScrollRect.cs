using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The carousel's scroll view: a ScrollRect that lets the carousel read its view rect.
/// </summary>
public class CarouselScrollRect : ScrollRect
{
    public new RectTransform viewRect
    {
        get { return base.viewRect; }
    }
}
