/*
 * Declares an empty class with no members or behavior.
 */
namespace GarreRen.AllaRa {
    class ToothPictureForm2 {
    }
}
