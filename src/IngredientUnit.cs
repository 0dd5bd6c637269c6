/*
 * Unit of an Ingredient's amount.
 */
public enum IngredientUnit { Spoon, Cup, Bowl, Piece }
