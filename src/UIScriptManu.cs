/*
 * Menu actions that load the main game, lose and win scenes by build index. Each first sets
 * timeScale back to 1, so a paused or sped-up scale doesn't carry into the new scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIScriptManu : MonoBehaviour
{
   public static UIScriptManu Instance;

   void Awake()
   {
      if (Instance)
      {
         Destroy(gameObject);
         return;
      }
      Instance = this;
   }

   public void LoadMainGame()
   {
      Time.timeScale = 1;
      // Load second Scene
      SceneManager.LoadScene(1);
   }

   public void LoadLose()
   {
      Time.timeScale = 1;
      SceneManager.LoadScene(2);
   }
   public void LoadWin()
   {
      Time.timeScale = 1;
      SceneManager.LoadScene(3);
   }
}
