using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Level;

public class UiTests : Scene
{
    static Sprite NewSprite(string name)
    {
        return new Sprite { name = name };
    }

    [Fact]
    public void NumberFontMapsCharactersThroughSortedSprites()
    {
        ImageNumberFont font = Add<ImageNumberFont>("Font");
        // Listed out of order. After sorting by name, font_0 to font_3 line up with '0', '1', '2',
        // ':'.
        font.sourceSpriteArray = new List<Sprite> { NewSprite("font_3"), NewSprite("font_0"), NewSprite("font_2"), NewSprite("font_1") };
        font.keyString = new List<char> { '0', '1', '2', ':' };

        font.SortNumberSprite();
        Sprite[] sprites = font.GetSourceSprite("12:5");
        Assert.Equal(new[] { "font_1", "font_2", "font_3" }, System.Array.ConvertAll(sprites[..3], s => s.name));
        // '5' has no key character, so its slot stays null.
        Assert.Null(sprites[3]);
    }

    [Fact]
    public void SpriteSearchFindsActiveImagesUsingTheSprite()
    {
        Sprite target = NewSprite("icon");
        Image same = Add<Image>("Same"), named = Add<Image>("Named"), inactive = Add<Image>("Inactive");
        Add<Image>("Empty");
        Add<Image>("Other").sprite = NewSprite("frame");
        // Matches go by the same sprite or the same name ("icon"). The inactive image, the image
        // with no sprite and the one with a differently named sprite are left out.
        same.sprite = inactive.sprite = target;
        named.sprite = NewSprite("icon");
        inactive.gameObject.SetActive(false);
        ImageSpriteSearch search = Add<ImageSpriteSearch>("Search");
        search.searchTargetSprite = target;

        search.SearchImage();
        Assert.Equal(new[] { same, named }, search.resultImages);
    }
}
