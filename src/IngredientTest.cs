/*
 * Serializable ingredient records (amount defaults to 1) exposed on a component as one result and
 * an array.
 */
using UnityEngine;

[System.Serializable]
public class Ingredient
{
    public string name;
    public IngredientUnit unit;
    public int amount = 1; 
}

public class IngredientTest : MonoBehaviour
{
    public Ingredient potionResult;
    public Ingredient[] potionIngredients;
}
