/*
 * Holds one recipe row for the recipes window: input and output names and sprites plus an amount.
 * ToString gives a line such as "3x wood -> plank", which InitRecipes logs.
 */
using UnityEngine;

namespace Velnotia.UI
{
    public class RecipeItem
    {
        public Sprite inputSprite;
        public Sprite outputSprite;
        public string inputName;
        public string outputName;
        public int amount;

        public RecipeItem(string inputName, string outputName, Sprite inputSprite, Sprite outputSprite, int amount)
        {
            this.inputName = inputName;
            this.outputName = outputName;
            this.inputSprite = inputSprite;
            this.outputSprite = outputSprite;
            this.amount = amount;
        }

        public override string ToString()
        {
            return amount + "x " + inputName + " -> " + outputName;
        }
    }
}
