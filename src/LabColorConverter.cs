/*
 * Converts L, A, B values to XYZ with a white point, and XYZ to integer RGB with the matrix,
 * channel ranges and gammas of a CalRgbParameters profile. LoadProfile must run first: it fills
 * three gamma lookup tables and stores the white point, and ConvertXyzToRgb reads those tables
 * rather than calling Math.Pow for each color.
 */
using System;

internal sealed class LabColorConverter {
    private int myTableElements;
    private float myGammaStepRed;
    private float myGammaStepGreen;
    private float myGammaStepBlue;
    private float myWhitePointX;
    private float myWhitePointY;
    private float myWhitePointZ;
    private CalRgbParameters myCalRGB;
    /// <summary>
    /// Each table has 1501 entries, so indices 0 through 1500 inclusive are valid.
    /// </summary>
    private float[] myGammaRed = new float[1500 + 1];
    private float[] myGammaGreen = new float[1500 + 1];
    private float[] myGammaBlue = new float[1500 + 1];

    public LabColorConverter() { }

    public void LoadProfile(CalRgbParameters calRGB, float[] whitePoint) {
        myTableElements = 1500;
        myCalRGB = calRGB;
        double power = 1 / myCalRGB.GammaR;
        // Entry i is Scale times (i / 1500) raised to 1 / gamma, and the step spans the channel's
        // Min to Max range in 1500 parts; with gamma 1 and ScaleR 255, entry 750 is 127.5.
        myGammaStepRed = (myCalRGB.MaxR - myCalRGB.MinR) / myTableElements;
        for (int i = 0; i <= myTableElements; i++) {
            myGammaRed[i] = myCalRGB.ScaleR * (float)Math.Pow((double)i / myTableElements, power);
        }

        power = 1 / myCalRGB.GammaG;
        myGammaStepGreen = (myCalRGB.MaxG - myCalRGB.MinG) / myTableElements;
        for (int i = 0; i <= myTableElements; i++) {
            myGammaGreen[i] = myCalRGB.ScaleG * (float)Math.Pow((double)i / myTableElements, power);
        }

        power = 1 / myCalRGB.GammaB;
        myGammaStepBlue = (myCalRGB.MaxB - myCalRGB.MinB) / myTableElements;
        for (int i = 0; i <= myTableElements; i++) {
            myGammaBlue[i] = myCalRGB.ScaleB * (float)Math.Pow((double)i / myTableElements, power);
        }

        myWhitePointX = whitePoint[0];
        myWhitePointY = whitePoint[1];
        myWhitePointZ = whitePoint[2];
    }

    public void ConvertRgbToLab(int L, int A, int B, out float o_x, out float o_y, out float o_z) {
        // L is mapped from 0 to 255 onto 0 to 100; L = 255 gives 100, so fyi = 1 and Y is the
        // white point Y, and with A = B = 0 both later fi values are 1, giving the white point
        // itself.
        float Ltemp = L * 100f / 255f;
        float fyi, fi;
        if (Ltemp < 8.856f) {
            o_y = Ltemp * myWhitePointY / 903.292f;
            fyi = 7.787f * (o_y / myWhitePointY) + 0.13793103f;
        } else {
            fyi = (Ltemp + 16f) / 116f;
            o_y = myWhitePointY * fyi * fyi * fyi;
        }

        fi = A / 500f + fyi;
        if (fi < 0.2069f) {
            o_x = myWhitePointX * (fi - 0.13793f) / 7.787f;
        } else {
            o_x = myWhitePointX * fi * fi * fi;
        }

        fi = fyi - B / 200f;
        if (fi < 0.2069f) {
            o_z = myWhitePointZ * (fi - 0.13793f) / 7.787f;
        } else {
            o_z = myWhitePointZ * fi * fi * fi;
        }
    }

    public void ConvertXyzToRgb(float X, float Y, float Z, out int red, out int green, out int blue) {
        float Rm = myCalRGB.Matrix[0][0] * X + myCalRGB.Matrix[0][1] * Y + myCalRGB.Matrix[0][2] * Z;
        float Gm = myCalRGB.Matrix[1][0] * X + myCalRGB.Matrix[1][1] * Y + myCalRGB.Matrix[1][2] * Z;
        float Bm = myCalRGB.Matrix[2][0] * X + myCalRGB.Matrix[2][1] * Y + myCalRGB.Matrix[2][2] * Z;
        Rm = Math.Max(Rm, myCalRGB.MinR);
        Gm = Math.Max(Gm, myCalRGB.MinG);
        Bm = Math.Max(Bm, myCalRGB.MinB);
        Rm = Math.Min(Rm, myCalRGB.MaxR);
        Gm = Math.Min(Gm, myCalRGB.MaxG);
        Bm = Math.Min(Bm, myCalRGB.MaxB);
        // Each clamped value becomes an index by truncating (value - Min) / step and capping it at
        // 1500; with Min 0, Max 1 and a value of 0.5 the index is 750, and the example table value
        // 127.5 rounds to 128.
        int sampInd = (int)((Rm - myCalRGB.MinR) / myGammaStepRed);
        sampInd = Math.Min(myTableElements, sampInd);
        red = RoundToInt(myGammaRed[sampInd]);
        sampInd = (int)((Gm - myCalRGB.MinG) / myGammaStepGreen);
        sampInd = Math.Min(myTableElements, sampInd);
        green = RoundToInt(myGammaGreen[sampInd]);
        sampInd = (int)((Bm - myCalRGB.MinB) / myGammaStepBlue);
        sampInd = Math.Min(myTableElements, sampInd);
        blue = RoundToInt(myGammaBlue[sampInd]);

        // The rounded result is then capped at each channel's scale.
        red = Math.Min(red, myCalRGB.ScaleR);
        green = Math.Min(green, myCalRGB.ScaleG);
        blue = Math.Min(blue, myCalRGB.ScaleB);
    }

    private static int RoundToInt(float val) {
        // Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3.
        int ret_val = (int)(val > 0 ? (val + 0.5) : (val - 0.5));
        return ret_val;
    }
}
