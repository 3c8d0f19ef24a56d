/*
 * Iterates a two-layer network of 0/1 threshold units until its output equals its input. After the
 * weights are filled in, generating derives the thresholds from them; TpFixedPoint then alternates
 * forward passes with copying the output back into the input. Input and output share one size, so
 * that copy lines up.
 */
using LinearAlgebraLibrary;

namespace HK94
{
    public class HKNW
    {
        public int inputNumber;
        public int hidenNumber;
        public int outputNumber;

        public RVector input;
        public RVector hiden;
        public RVector output;
        

        public RMatrix input_hiden_weights;
        public RMatrix hiden_output_weights;
        public RVector hiden_shresholds;
        public RVector output_shreholds;
        public int iterationNum;

        public HKNW(int literalsNum, int clausesNum)
        {
            inputNumber = literalsNum; hidenNumber = clausesNum; outputNumber = literalsNum;

            input = new RVector(inputNumber);
            hiden = new RVector(hidenNumber);
            output = new RVector(outputNumber);

            input_hiden_weights = new RMatrix(inputNumber, hidenNumber);
            hiden_output_weights = new RMatrix(hidenNumber, outputNumber);
            hiden_shresholds = new RVector(hidenNumber);
            output_shreholds = new RVector(outputNumber);
        }

        public void generating()
        {
            for (int j = 0; j < hidenNumber; j++)
            {
                double count = 0;
                for (int i = 0; i < inputNumber; i++)
                    if (input_hiden_weights[i, j] == 1)
                        count++;
                // A column with three weights of exactly 1 gets threshold 2.5; since activation
                // needs at least 0.5, that unit fires only when its weighted sum reaches 3. Call
                // this after setting weights and before TpFixedPoint.
                hiden_shresholds[j] = count - 0.5;
            }
            for (int i = 0; i < outputNumber; i++)
                output_shreholds[i] = 0.5;
        }

        private static double activate_function(double x)
        {
            int y;
            if (x >= 0.5)
                y = 1;
            else
                y = 0;
            return y;
        }
        void forward()
        {
            // Each hidden sum is shifted by its threshold before the step function turns it into 0
            // or 1.
            RVector mul = input * input_hiden_weights;
            for (int j = 0; j < hidenNumber; j++)
                hiden[j] = activate_function(mul[j] - hiden_shresholds[j]);

            RVector mul1 = hiden * hiden_output_weights;
            for (int i = 0; i < outputNumber; i++)
                output[i] = activate_function(mul1[i] - output_shreholds[i]);
        }
       
        bool terminating_checking() {
            for (int i = 0; i < output.GetVectorSize; i++)
                 if( input[i] != output[i])
                     return false;
            return true;
        }
        void feedback()
        {
            for (int i = 0; i < input.GetVectorSize; i++)
                input[i] = output[i];
        }
        public void TpFixedPoint()
        {
            forward();
            // Counts feedback rounds only, so it stays 0 when the first forward pass already
            // reproduces the input.
            iterationNum= 0;
            while (!terminating_checking())
            {
                feedback();
                forward();
                iterationNum++;

            }
         }
    }
}
