namespace WPFAnimatedWaterEffectResources
{
    // The images of this assembly are its resources; the program creates this class so that the
    // assembly is loaded before the images are read from it
    public class Class1
    {
    }
}
