/*
 * OK window that lists recipes as rows. It reuses the rows already under it, adds rows from the
 * prefab when there are more recipes than rows, and hides any surplus rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Notification
{
    public class ScrollableNotificationWindow : OkNotificationWindow
    {
        [SerializeField] private GameObject _viewPrefab;
        [SerializeField] private GameObject _content;
        
        private bool _isInited;
        
        private readonly List<RecipeItemUIController> _recipesList = new List<RecipeItemUIController>();
        
        public void Init(string title, string description, List<RecipeItem> recipes, Action onOkAction = null, string okText = null)
        {
            base.Init(title, description, onOkAction, okText);

            if (!_isInited)
            {
                // Only the first Init collects the existing child rows; later calls use
                // _recipesList, which also holds rows spawned since.
                _recipesList.AddRange(GetComponentsInChildren<RecipeItemUIController>(true));
            }
            
            for(var i=0;i<recipes.Count;i++)
            {
                var recipe = recipes[i];
                
                // For example, with 3 rows and 5 recipes, rows 0 to 2 are reused and 2 new rows
                // are spawned under _content.
                if (i < _recipesList.Count)
                {
                    var existItem = _recipesList[i];
                    existItem.Init(recipe);
                }
                else
                {
                    var newItem = Instantiate(_viewPrefab, _content.transform).GetComponent<RecipeItemUIController>();

                    newItem.Init(recipe);
                    _recipesList.Add(newItem);
                }
            }

            // After the loop the list is always at least as long as recipes, so this block always
            // runs. Rows past recipes.Count are hidden; for example, with 5 rows and 2 recipes,
            // rows 2 to 4 are hidden.
            if (_recipesList.Count >= recipes.Count)
            {
                for (var i = 0; i < _recipesList.Count; i++)
                {
                    var item = _recipesList[i];
                    item.gameObject.SetActive(i < recipes.Count);
                }
            }
            
            _isInited = true;
        }
    }
}
