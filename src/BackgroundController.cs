using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public SpriteRenderer _spriteRenderer1; //permet de faire tourner le bg infini a droite
    public int _backgroundType;
    public float _textureSizeX;

    public void BackgroundControl() //methode
    {
        Sprite sprite1 = _spriteRenderer1.sprite; //permet de changer la texture du background
        Texture2D texture1 = sprite1.texture;
        // This is the world width of the sprite. For example, 2048 px at 100 pixels per unit gives
        // 20.48 units.
        _textureSizeX = texture1.width / sprite1.pixelsPerUnit; //donne la taille du prochain sprite
    }

}
