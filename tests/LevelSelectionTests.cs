/*
 * Checks the level selection screen: the level files written on entering it, the panel built for
 * each level with its picture and texts, and which scene each panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests
{
    static Transform Panel(int index)
    {
        return Game.Find("content").transform.GetChild(index);
    }

    [Fact]
    public void LevelFilesAreCopiedAndALevelAfterAnUnfinishedOneIsLocked()
    {
        using Game game = new Game();
        game.Do("click Play");
        // Entering the screen writes lvlInfo.txt with the level count and one lvlN.txt per level
        // into the data folder.
        Assert.Contains("\"nbLevel\": 2", game.Saved("lvlInfo.txt"));
        Assert.Contains("\"scene\":\"Warehouse\"", game.Saved("lvl2.txt"));
        Assert.Equal(2, Game.Find("content").transform.childCount);
        Assert.Equal("image/lvlPicture/office", Panel(0).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("Niveau : Office", Panel(0).GetChild(1).GetComponent<Text>().text);
        Assert.Equal("Difficulté : Facile", Panel(0).GetChild(2).GetComponent<Text>().text);
        // Level 1 is unfinished, so level 2 after it shows as locked.
        Assert.Equal("État : Non terminé", Panel(0).GetChild(3).GetComponent<Text>().text);
        Assert.Equal("État : Verrouillé", Panel(1).GetChild(3).GetComponent<Text>().text);
        Assert.Equal(255, Panel(1).GetComponent<Image>().color.r);
        // The locked panel opens SelectedLevelMenu instead of its scene, while level 1's panel
        // loads Office directly.
        game.Do("click Panel_level(Clone) 2");
        Assert.Equal("SelectedLevelMenu", Game.Scene);
        game.Do("click Back");
        Assert.Equal("MainMenu", Game.Scene);
        game.Do("click Play", "click Panel_level(Clone) 1");
        Assert.Equal("Office", Game.Scene);
    }
}
