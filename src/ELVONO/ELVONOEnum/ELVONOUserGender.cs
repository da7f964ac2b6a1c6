namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// A profile's gender.
    /// </summary>
    public enum ELVONOUserGender
    {
        UserGenderUnknown,
        UserGenderMale,
        UserGenderFemale
    }
}
