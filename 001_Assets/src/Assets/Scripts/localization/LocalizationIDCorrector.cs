/// <summary>
/// Maps unit ability IDs from 11001 to 11025 to the first ID of their block of five, e.g. 11013
/// becomes 11011, so each block shares one localization key; any other ID is returned unchanged.
/// </summary>
public class LocalizationIDCorrector {
    private static int _correctedID;

    public static int CorrectUnitAbilityID(int idForCorrect) {
        if (idForCorrect >= 11001 && idForCorrect <= 11005) {
            _correctedID = 11001;
        } else if (idForCorrect >= 11006 && idForCorrect <= 11010) {
            _correctedID = 11006;
        } else if (idForCorrect >= 11011 && idForCorrect <= 11015) {
            _correctedID = 11011;
        } else if (idForCorrect >= 11016 && idForCorrect <= 11020) {
            _correctedID = 11016;
        } else if (idForCorrect >= 11021 && idForCorrect <= 11025) {
            _correctedID = 11021;
        } else {
            _correctedID = idForCorrect;
        }

        return _correctedID;
    }
}
