using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The emotion icon over a player's head, shown for a while when played.
/// </summary>
public class HUDEmotion : HUDBase
{
    [SerializeField] private Image _emotion;
    [SerializeField] private float _duration = 2f;

    private float _hideTime;

    /// <summary>
    /// The icon is the sprite of that name in the Emotion atlas.
    /// </summary>
    public void PlayEmotion(string name)
    {
        _emotion.sprite = SpriteLoader.LoadUISprite("Emotion", name);
        _emotion.gameObject.SetActive(true);
        _hideTime = Time.time + _duration;
    }

    private void Update()
    {
        if (_emotion.gameObject.activeSelf && Time.time >= _hideTime)
        {
            _emotion.gameObject.SetActive(false);
        }
    }
}
