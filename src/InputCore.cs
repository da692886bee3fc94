/*
 * Turns joystick and ability input into one packed int per tick and back. SetInputDir snaps a
 * stick vector to one of four direction codes and lights the matching joystick image. SetInputSite
 * sets one bit per ability, and Pack combines and clears both. Unpack reverses the packing into a
 * shared UnpackedInput whose direction is a unit vector.
 */
using UnityEngine;

public struct EInputMask
{
    public static int None = 0;
    /// <summary>
    /// Direction codes use the low 4 bits, picked out by Move; ability bits sit above them, shifted
    /// by Shift.
    /// </summary>
    public static int Shift = 4;
    public static int Move = 15;
}

public class InputCore : Singleton<InputCore>
{
    public class UnpackedInput
    {
        public int orignalBits;
        public Vector2 direction;
        public int abilityBits;

        public bool isAbilityPressed(EInputAbiltySite site)
        {
            // Reads the bit that SetInputSite set for the site, after Unpack has shifted the
            // direction bits away.
            int mask = 1 << (int)site;
            return (this.abilityBits & mask) != 0;
        }
    }

    int _curInputDir;
    int _curInputAbilities;

    UnpackedInput _unpackedInput = new UnpackedInput();

    float _granularity;

    public void Init()
    {
        _curInputDir = EInputMask.None;
        _curInputAbilities = EInputMask.None;

        _unpackedInput.direction = Vector2.zero;
        _unpackedInput.abilityBits = EInputMask.None;
        _unpackedInput.orignalBits = EInputMask.None;
        _granularity = 4;
    }

    public void SetInputDir(Vector2 dir)
    {
        UIGame uiGame = (UIGame)UIManager.Instance.GetUI(EUIType.UIGame);
        if (dir.sqrMagnitude == 0)
        {
            _curInputDir = EInputMask.None;
            if (uiGame != null)
            {
                uiGame.Joystic.directionImage_0.SetActive(false);
                uiGame.Joystic.directionImage_1.SetActive(false);
                uiGame.Joystic.directionImage_2.SetActive(false);
                uiGame.Joystic.directionImage_3.SetActive(false);
            }

            return;
        }

        // Angle in whole degrees from -180 to 180: right is 1, up 2, left 3 and down 4, with
        // boundaries at ±45 and ±135; e.g. (0, 1) gives 90 and code 2.
        _curInputDir = (int)(Mathf.Atan2(dir.y, dir.x) * 180 / Mathf.PI) ;
        int Base = 180;
        if(_curInputDir <= Base / 4 && _curInputDir >= -Base / 4)
        {
            _curInputDir = 1;
        }else if(_curInputDir > Base / 4 && _curInputDir <= Base * 3 / 4)
        {
            _curInputDir = 2;
        }else if(_curInputDir > Base * 3 / 4 || _curInputDir < -Base * 3 / 4)
        {
            _curInputDir = 3;
        }else
        {
            _curInputDir = 4;
        }

        if(uiGame != null)
        {
            // Code 1 lights image 0, 2 lights image 3, 3 lights image 2 and 4 lights image 1.
            switch (_curInputDir)
            {
                case 1:
                    uiGame.Joystic.directionImage_0.SetActive(true);
                    uiGame.Joystic.directionImage_1.SetActive(false);
                    uiGame.Joystic.directionImage_2.SetActive(false);
                    uiGame.Joystic.directionImage_3.SetActive(false);
                    break;
                case 2:
                    uiGame.Joystic.directionImage_0.SetActive(false);
                    uiGame.Joystic.directionImage_1.SetActive(false);
                    uiGame.Joystic.directionImage_2.SetActive(false);
                    uiGame.Joystic.directionImage_3.SetActive(true);
                    break;
                case 3:
                    uiGame.Joystic.directionImage_0.SetActive(false);
                    uiGame.Joystic.directionImage_1.SetActive(false);
                    uiGame.Joystic.directionImage_2.SetActive(true);
                    uiGame.Joystic.directionImage_3.SetActive(false);
                    break;
                case 4:
                    uiGame.Joystic.directionImage_0.SetActive(false);
                    uiGame.Joystic.directionImage_1.SetActive(true);
                    uiGame.Joystic.directionImage_2.SetActive(false);
                    uiGame.Joystic.directionImage_3.SetActive(false);
                    break;
            }                 
        }
    }

    public void SetInputSite(EInputAbiltySite site)
    {
        _curInputAbilities |= 1 << (int)site;
    }

    public int Pack()
    {
        // Any ability press drops the direction for this tick. E.g. direction 2 with only the site
        // of value 1 pressed packs to 2 << 4 = 32.
        if (_curInputAbilities != EInputMask.None)
        {
            _curInputDir = EInputMask.None;
        }

        int bits = _curInputDir;
        bits |= _curInputAbilities << EInputMask.Shift;

        // Both are cleared so each press is packed once; a later Pack with no new input gives 0.
        _curInputDir = _curInputAbilities = EInputMask.None;
        return bits;
    }

    public UnpackedInput Unpack(int input)
    {
        int encodedDir = input & EInputMask.Move;
        if(encodedDir == EInputMask.None)
        {
            _unpackedInput.direction = Vector2.zero;
        }else
        {
            // With granularity 4 the step is π/2, so codes 1 to 4 map to about (1, 0), (0, 1),
            // (-1, 0) and (0, -1).
            float angleSection = 360 / _granularity / 180 * Mathf.PI;
            _unpackedInput.direction.x = Mathf.Cos((encodedDir - 1) * angleSection);
            _unpackedInput.direction.y = Mathf.Sin((encodedDir - 1) * angleSection);
        }

        _unpackedInput.abilityBits = input >> EInputMask.Shift;
        _unpackedInput.orignalBits = input;

        // The same instance is returned by every call, so its fields change on the next Unpack.
        return _unpackedInput;
    }
}
