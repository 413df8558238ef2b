/*
 * Holds two fixed lists of first names for the name picker, one male and one female, with each
 * entry a name and its meaning joined by '@'. GUIEnterName3 reads one list through the two getters
 * when its language is English. It splits each entry at '@' to show the name above its meaning,
 * and keeps the part before '@' as the chosen name. The first entry of a list also serves as the
 * default name when nothing has been saved.
 */
using UnityEngine;

/// <summary>
/// The class has no state except the two arrays, which are built once, when the class is first
/// used.
/// </summary>
public static class EN_NamesArray
{
    /// <summary>
    /// Each entry must hold exactly one '@', because the picker reads index 1 of the split: an
    /// entry without '@' logs an error and then throws, and any parts after a second '@' would be
    /// dropped. The text after '@' starts with a space, so the meaning shows with a leading space
    /// under the name. The order here is the order of the on-screen list, and element 0 is the
    /// default name.
    /// </summary>
    static string[] namesMaleFirst = new string[] { "Aaron@ Enlightened", 
                                                "Abbott@ Father",
                                                "Abel@ Breath",
                                                "Abner@ Father of Light",
                                                "Abraham@ Exalted Father",
                                                "Adam@ Man of Earth",
                                                "Addison@ Son of Adam",
                                                "Adler@ Eagle",
                                                "Adley@ The Just",
                                                "Adrian@ The Dark One",
                                                "Aedan@ Born of Fire",
                                                "Aiken@ The Oaken",
                                                "Alan@ Handsome One",
                                                "Alastair@ Defender of Men",
                                                "Albern@ Of Noble Valor",
                                                "Albert@ Noble, Bright",
                                                "Baird@ Bard or Minstrel",
                                                "Baldwin@ Princely Friend",
                                                "Barclay@ Meadow of Birch Trees",
                                                "Barnaby@ Prophet",
                                                "Baron@ Nobleman",
                                                "Barrett@ Bear-Like",
                                                "Barry@ Marksman",
                                                "Bartholomew@ Warlike",
                                                "Basil@ King-like",
                                                "Benedict@ Blessed",
                                                "Benjamin@ Son of Right Hand",
                                                "Cadman@ Warrior",
                                                "Calvert@ Shepherd",
                                                "Caldwell@ Near a Cold Well",
                                                "Caleb@ Faithful",
                                                "Calvin@ Bald",
                                                "Carrick@ Rock",
                                                "Carl@ Farmer",
                                                "Carlton@ From Carl's Farm",
                                                "Carney@ Warrior" 
                                            };


    /// <summary>
    /// Uses the same "name@ meaning" format and follows the same rules as the male list. The picker
    /// uses this list when GlobalLevelVars.GenreIsMale is false and the language is English.
    /// </summary>
    static string[] namesFemaleFirst = new string[] {  "Abigail@ Source of Joy", 
                                                "Ada@ Prosperous, Happy",
                                                "Adelaide@ Noble, Of Good Cheer",
                                                "Adrienne@ Feminine of Adrian",
                                                "Agatha@ The Good",
                                                "Agnes@ Pure, Gentle",
                                                "Aileen@ Light",
                                                "Aimee@ Beloved",
                                                "Alanna@ Fair",
                                                "Alarice@ Ruler of All",
                                                "Alda@ Rich",
                                                "Alexandra@ Helper of Mankind",
                                                "Alice@ Noble, Of Good Cheer",
                                                "Alina@ Fair",
                                                "Alison@ Of Sacred Fame",
                                                "Alma@ Nourishing",
                                                "Barbara@ Strange",
                                                "Beata@ Blessed",
                                                "Beatrice@ She Who Blesses",
                                                "Becky@ The Ensnarer",
                                                "Belinda@ Pretty",
                                                "Belle@ Beautiful",
                                                "Bernadette@ Feminine for Bernard",
                                                "Bernice@ Bringer of Victory",
                                                "Bertha@ Bright or Glorious",
                                                "Bertina@ Bright, Shining",
                                                "Beryl@ A Jewel",
                                                "Caitlin@ The Celtic form of Catherine",
                                                "Camille@ Swiftness of Foot",
                                                "Carissa@ Tender Touch",
                                                "Carla@ Feminine of Charles",
                                                "Carly@ Form of Caroline",
                                                "Carmen@ Crimson or Red",
                                                "Carrie@ Song of Joy",
                                                "Cherise@ Cherry",
                                                "Catherine@ Pure",
                                                "Charity@ Affection",
                                                "Charlene@ Small Beauty" };


    /// <summary>
    /// Returns the array itself, not a copy, so a caller that writes into it changes the list for
    /// every later caller.
    /// </summary>
    public static string[] GetMaleNamesFirst()
    {
        return namesMaleFirst;
    }

    /// <summary>
    /// Returns the shared female array in the same way. The picker reads it once, in Start, when
    /// the gender flag is off and the language is English.
    /// </summary>
    public static string[] GetFemaleNamesFirst()
    {
        return namesFemaleFirst;
    }
}
