/*
 * Calls Init with several locale codes and checks the chosen language, the Best, HowToPlay and
 * Score texts, and the fallback font for Chinese.
 */
using UnityEngine.UI;
using Xunit;

public class LocalizerTest : SceneTest
{
    [Fact]
    public void InitPicksTheLanguageAndEveryFieldRereadsItsKey()
    {
        Scene scene = new Scene();
        CustomLocalizer localizer = scene.game.localizer;

        localizer.Init("fr-FR");
        Assert.Equal("MEILLEUR", TextOf(scene, "Best"));
        Assert.Equal("0", TextOf(scene, "Score"));

        localizer.Init("pt-BR");
        Assert.Equal(CustomLocalizer.Language.PT_BR, localizer.GetLang());
        Assert.Equal("TOQUE E ARRASTE\nPARA JOGAR", TextOf(scene, "HowToPlay"));
        // pt-PT gives PT, unlike pt-BR.
        localizer.Init("pt-PT");
        Assert.Equal(CustomLocalizer.Language.PT, localizer.GetLang());
        localizer.Init("ru-RU");
        Assert.Equal("РЕКОРД", TextOf(scene, "Best"));

        localizer.Init("zh-CN");
        Assert.Equal("纪录", TextOf(scene, "Best"));
        Assert.Same(localizer.fallbackFont, scene.Find("Best").GetComponent<Text>().font);

        // German has no language of its own here, so EN and its texts are used.
        localizer.Init("de-DE");
        Assert.Equal(CustomLocalizer.Language.EN, localizer.GetLang());
        Assert.Equal("BEST", TextOf(scene, "Best"));
    }
}
