/*
 * Spawns the fish for the current depth across several frames, one category per ten depth units.
 * Each category gets 6 to 9 fish from FishPrefab/1, /2 and so on, and then one deep fish per
 * category is loaded from FishPrefab/31 onward. Depth 20 gives two categories: 6 to 9 each of
 * prefabs 1 and 2, then one each of 31 and 32.
 */
using System.Collections;
using UnityEngine;

public class FishManager : MonoSingleton<FishManager>
{
    private int _fishCategory = 1;

    public void updateFish()
    {
        StartCoroutine(_updateFish());
    }

    private IEnumerator _updateFish()
    {
        _fishCategory = GameData.GetDeep() / 10;
        for (int i = 0; i < _fishCategory; i++)
        {
            // Random.Range with ints excludes the upper bound, so this gives 6 to 9.
            int fishNum = Random.Range(6, 10);
            for (int j = 0; j < fishNum; j++)
            {
                GameObject fishobj = Instantiate((GameObject) Resources.Load("FishPrefab/" + (i + 1).ToString()),
                    transform);
                fishobj.AddComponent<FishCtrl>();
            }

            // Yielding after each category spreads the instantiation over frames.
            yield return null;
        }

        for (int i = 30; i < _fishCategory + 30; i++)
        {
            GameObject Go = Instantiate((GameObject) Resources.Load("FishPrefab/" + (i + 1).ToString()), transform);
            Go.AddComponent<FishCtrl>();
            yield return null;
        }
    }
}
