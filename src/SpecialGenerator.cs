/*
 * Declares an empty class with no members or base type.
 */
using PelviRio;

public class SpecialGenerator {
}
