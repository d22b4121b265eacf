public class AnimationSprite
{
}
