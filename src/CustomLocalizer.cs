/*
 * Holds translated strings for a fixed set of keys and pushes the chosen language to every
 * registered field. Fields are flushed as soon as they register, and Init maps a locale string to
 * a Language and re-flushes them all, so fields registered either before or after Init end up with
 * text. GetLocalizedString reads the table by key and by language index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomLocalizer : MonoBehaviour 
{
    /// <summary>
    /// The values double as column indexes into each string array in data. NOT_SET has no column.
    /// </summary>
    public enum Language
    {
        EN = 0,
        FR = 1,
        RU = 2,
        CN = 3,
        PT = 4,
        PT_BR = 5, 
        NOT_SET = 6
    }

    public Font fallbackFont;

    private List<CustomLocalizedField> fields;
    /// <summary>
    /// Each key maps to six strings ordered EN, FR, RU, CN, PT, PT_BR, matching the enum values.
    /// </summary>
    private Dictionary<string, string[]> data;
    private Language currentLang;

    public CustomLocalizer()
    {
        this.fields = new List<CustomLocalizedField>();
        this.data = new Dictionary<string, string[]>() 
        {
            { "best", new String[] { "BEST", "Meilleur", "РЕКОРД", "纪录", "Melhor", "Melhor" }},
            { "new_best", new String[] { "NEW RECORD", "Nouveau record", "НОВЫЙ РЕКОРД", "新的纪录", "Novo melhor", "Novo melhor" }},
            { "how_to_play", new String[] { "TOUCH & DRAG\nTO CONTROL", "TOUCHEZ & GLISSEZ\nLA BALLE", "Води пальцем\nчтобы управлять", "点击&拖拽来控制", "TOCA E ARRASTA\nPARA JOGAR", "TOQUE E ARRASTE\nPARA JOGAR" }}, 
            { "free_gift", new String[] { "FREE GIFT", "Gratuit", "ПОДАРОК", "免费礼物", "grátis", "grátis" }},
            { "rate_us", new String[] { "RATE US", "Note le jeu", "ОЦЕНИ ИГРУ", "给我们评个分吧!", "Avalia-nos", "Avalie a gente" }},
            { "earn", new String[] { "FREE", "Gagner", "ПОЛУЧИ", "获得", "Ganha", "Ganhe" }},
            { "one_more", new String[] { "One more!", "Encore !", "ЕЩЕ ОДИН!", "再来一个!", "MAIS UM!", "MAIS UM!" }},
            { "new_ball", new String[] { "NEW BALL", "Nouvelle\nBalle", "НОВЫЙ\nШАРИК", "新球", "nova bola", "nova bola" }},
            { "random", new String[] { "RANDOM", "Au hasard", "СЛУЧАЙН.", "随机", "aleatório", "aleatório" }},
            { "download_floors", new String[] { "DOWNLOAD\nFLOORS", "TELECHARGEZ\nFLOORS", "СКАЧАЙ\nFLOORS", "下载\nFLOORS", "DESCARREGA\nFLOORS", "BAIXE\nFLOORS" }},
            { "share1", new String[] { "OMG! I made", "OMG! J'ai fait", "ЕЕЕ РОК! У меня", "棒呆了！我在", "OMG! Eu fiz", "OMG! Eu fiz" }},
            { "share2", new String[] { "hops in", "hops dans", "очков в игре", "里创造了", "saltos no", "saltos no" }},
            { "share3", new String[] { "! Can you beat my score ?", "! Peux-tu me battre ?", "! Сможешь больше ?", "次跳跃！你敢挑战我吗？", "! Consegues fazer melhor?", "! Consegue fazer melhor?" }},
            { "new_word", new String[] { "New word", "NOUVEAU\nMOT", "Новое\nслово", "新词", "NOVA\nPALAVRA", "NOVA\nPALAVRA" }}, 
            { "get_it_now", new String[] { "unlock it\nnow!", "DÉBLOQUER!", "открыть\nсейчас!", "现在就解锁!", "DESBLOQUEIA\nAGORA!", "DESBLOQUEIE\nAGORA!" }},
            { "no_thanks", new String[] { "no\nthanks", "NON\nMERCI", "нет\nспасибо", "不了谢谢", "NÃO\nOBRIGADO", "NÃO\nOBRIGADO" }}, 
            { "words_collected", new String[] { "words collected", "MOTS COLLECTÉS", "слов собрано", "已收集词语", "PALAVRAS COLECCIONADAS", "PALAVRAS COLECIONADAS" }},
            { "new_color", new String[] { "new color!", "NOUVELLE\nCOULEUR!", "новый цвет!", "新颜色!" ,"COR NOVA!" ,"COR NOVA!" }},
            { "words", new String[] { "words", "MOTS", "слов", "词语", "PALAVRAS" ,"PALAVRAS" }}
        };
        // Until Init runs, fields ignore flushes because the language is NOT_SET.
        this.currentLang = Language.NOT_SET;
    }

    public Language GetLang()
    {
        return currentLang;
    }

    /// <summary>
    /// Only the first two characters choose the language, and they must be lowercase to match. The
    /// locale needs at least two characters or Substring throws. For example, "fr_FR" gives FR,
    /// "de-DE" falls back to EN, "pt_BR" becomes "pt-BR" and gives PT_BR, and "pt_PT" gives PT.
    /// </summary>
    public void Init(string locale)
    {
        Language loc = Language.EN;

        string country = locale.Substring(0, 2);
        
        if (country == "fr")
        {
            loc = Language.FR;
        }

        if (country == "ru")
        {
            loc = Language.RU;
        }

        if (country == "zh")
        {
            loc = Language.CN;
        }

        if (country == "pt")
        {
            loc = locale.Replace('_', '-') == "pt-BR" ? Language.PT_BR: Language.PT;
        }

        this.currentLang = loc;

        this.FlushAll();
    }

    /// <summary>
    /// Re-applies the current language to every registered field. Fields already showing that
    /// language skip the work.
    /// </summary>
    private void FlushAll()
    {
        foreach (CustomLocalizedField field in this.fields)
        {
            field.Flush(this.currentLang);
        }
    }

    public void RegisterField(CustomLocalizedField field)
    {
        this.fields.Add(field);
        // Flushing on registration covers fields that register after Init has already run.
        field.Flush(this.currentLang);
    }

    public string GetLocalizedString(string key)
    {
        // An unknown key throws KeyNotFoundException. Calling this while the language is NOT_SET
        // (6) indexes past the six entries.
        return this.data[key][(int)this.currentLang];
    }
}
