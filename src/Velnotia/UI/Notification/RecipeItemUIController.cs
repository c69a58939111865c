/*
 * One row of the recipe list: the input sprite and amount, the output sprite and name, and an
 * output count fixed at one.
 */
using Velnotia.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Notification
{
    public class RecipeItemUIController : MonoBehaviour
    {
        [SerializeField] private Image _inputImage;
        [SerializeField] private Image _outputImage;

        [SerializeField] private TextMeshProUGUI _inputCount;
        [SerializeField] private TextMeshProUGUI _outputCount;

        [SerializeField] private TextMeshProUGUI _outputName;
        
        public void Init(RecipeItem recipe)
        {
            _inputImage.sprite = recipe.inputSprite;
            _outputImage.sprite = recipe.outputSprite;

            _inputCount.text = recipe.amount.ToString();
            // The output count always reads one, whatever the recipe.
            _outputCount.text = "1";

            // The name comes from GetName on recipe.outputName.
            _outputName.text = recipe.outputName.GetName();
        }
    }
}
