/*
 * Fills this object's Text with the game's help each time it is enabled. It uses Russian for the
 * Russian setting and English for any other. Before that, it logs the ad SDK's full-screen state
 * and asks the SDK to show a full-screen ad if one is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpText : MonoBehaviour
{
    void OnEnable()
    {
        MyDebug.Log("FULLSCREEN STATE: " + AdSDK.stateFullScreen);
        AdSDK.ShowFullscreenIfReady();
        // The text is rebuilt from empty on every enable, so a language change appears the next
        // time this opens.
        string content = string.Empty;
        Language lang = PlayerInfo.Static.language;

        switch(lang)
        {
        case Language.Russian:
            // The Russian text covers the same points as the English below: the tile set, suits,
            // winds, dragons, flowers, seasons and rules.
            content += "Пасьянс маджонг — настольная игра для одного человека, по структуре и игровому процессу похожа на карточный пасьянс, играется с помощью набора фишек азиатской азартной игры маджонг. Он содержит 144 фишки трёх видов: масти, козыри и цветы.\n\n";
            
            content += "Три масти — Точки, Бамбуки и Символы, нумерованные от одного до девяти по 4 шт. каждого вида.\n\n";
    
            content += "Четыре Ветра — Восточный, Южный, Западный и Северный по 4 шт. каждого вида.\n\n";

            content += "Три Дракона — Красный, Зелёный и Белый по 4 шт. каждого вида.\n\n";

            content += "Цветы по 1 шт. — слива, орхидея, хризантема и бамбук.\n\n";

            content += "Времена года по 1 шт. — весна, лето, зима и осень.\n\n";

            content += "Правила:\n";
            content += "Фишки перемешиваются и случайным образом складываются в многослойную фигуру. Цель игры — разобрать построенную фигуру, удаляя за один ход две одинаковые незаблокированные фишки. Фишка считается незаблокированной, если на ней не лежит никакая фишка, и свободна левая либо правая сторона. Одинаковыми считаются фишки точек, символов и бамбуков одной масти и достоинства, одинаковые драконы и ветра. Все четыре фишки-цветка считаются одинаковыми, то же самое верно для времён года.";
            break;
        
        // Any language other than Russian gets English until it has its own case.
        default:
            content += "Mahjong is a board game for 1 player that is similar to cards solitaire by structure and game process. It is played with set of dibs. Asian game mahjong consists of 144 dibs of 3 types: suits, trumps and flowers.\n\n";
            
            content += "3 suits – Dots, Bamboos and Symbols, they are numbered from 1 to 9 4 dibs of each type.\n\n";
    
            content += "4 Winds – Eastern, Southern, Western and Northern. 4 dibs of each type.\n\n";

            content += "3 Dragons – Red, Green and White. 4 dibs of each type.\n\n";

            content += "Flowers by 1 type – prune, orchid, chrysanthemum and bamboo.\n\n";

            content += "Seasons by 1 type – spring, summer, winter and autumn.\n\n";

            content += "Rules:\n";
            content += "Dibs are being mixed and randomly put in multilayered figure. ame goal – Pull down a figure by deleting 2 similar unblocked dibs in one step. Dib is not blocked if there is no other dib above it and left or right sides are free. Similar are those dibs dots, symbols and bamboos, which are of the same suit and value, same dragons and winds. All 4 flower dibs and seasons are considered to be alike.";
            break;
        }

        // Needs a Text component on this object; the whole text is assigned at once.
        GetComponent<Text>().text = content;
    }
}
