/*
 * Builds a three-layer network from a logic program's clause encoding and runs it until it
 * settles. Callers first fill input_hiden_weights with 1, -1 or 0 for each literal and clause, and
 * hiden_output_weights with 1 where a clause's head is that output. They then call generating,
 * which counts literals, derives Amin and W, and turns those codes into real weights and
 * thresholds. TpFixedPoint then sets every input to -1 and repeats forward and feedback until no
 * input and output of the same index differ in sign.
 */
using System;
using LinearAlgebraLibrary;

namespace CILP
{
    public class CILPNW
    {
        /// <summary>
        /// The input and output layers both get literalsNum units, so index i is the same literal
        /// on both sides; terminating_checking and feedback rely on this.
        /// </summary>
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

        public RVector literalsNumber;
        public RVector positiveLiteralsNumber;       
        public RVector sameHeadNumber;

        public double MAXp;
        public double W;
        public double Amax;
        public double Amin;

        public CILPNW(int literalsNum,int clausesNum)
        {
            inputNumber = literalsNum;
            hidenNumber = clausesNum;
            outputNumber = literalsNum;
            input = new RVector(inputNumber);
            hiden = new RVector(hidenNumber);
            output = new RVector(outputNumber);

            input_hiden_weights = new RMatrix(inputNumber, hidenNumber);
            hiden_output_weights = new RMatrix(hidenNumber, outputNumber);

            hiden_shresholds = new RVector(hidenNumber);
            output_shreholds = new RVector(outputNumber);

            // These counts are indexed per hidden unit, except sameHeadNumber, which is per output
            // and is only added to in generating, never reset.
            literalsNumber = new RVector(hidenNumber);
            positiveLiteralsNumber = new RVector(hidenNumber);           
            sameHeadNumber = new RVector(outputNumber);
        }
        //网络初始化
        public void generating()
        {
            
            // The counts must run before the 1 and -1 codes are replaced by W below, because they
            // test for those exact values.
            for (int i = 0; i < outputNumber; i++)
                for (int j = 0; j < hidenNumber; j++)
                    if (hiden_output_weights[j, i] == 1)
                        sameHeadNumber[i]++;

            for (int i = 0; i < hidenNumber;i++)
            {
                literalsNumber[i] = 0;
                positiveLiteralsNumber[i] = 0;
                for(int j=0;j<inputNumber;j++)
                    if (input_hiden_weights[j, i] == 1){
                        literalsNumber[i]++;
                        positiveLiteralsNumber[i]++;
                    }
                    else if (input_hiden_weights[j, i] == -1)
                       literalsNumber[i]++;
            }

            // MAXp becomes the largest clause length or head count, or 0 if every count is zero.
            MAXp = 0.0;
            for (int i = 0; i < literalsNumber.GetVectorSize ; i++)
                if (literalsNumber[i] > MAXp)
                    MAXp = literalsNumber[i];

            for (int i = 0; i < sameHeadNumber.GetVectorSize; i++)
                if (sameHeadNumber[i] > MAXp)
                    MAXp = sameHeadNumber[i];

            // Amin is 1.01 times (MAXp-1)/(MAXp+1), so it sits just above that bound and stays
            // below 1 for any finite MAXp. Example: MAXp = 3 gives 0.5 * 1.01 = 0.505, and Amax =
            // -0.505. With MAXp = 1 the bound is 0, and 1.01 times it would not clear it, so
            // Amin takes 0.01 there.
            Amin = MAXp == 1 ? 0.01 : ((MAXp- 1) / (MAXp+ 1))*1.01;
            Amax = (-1) * Amin; 
            // With MAXp = 3 and belt = 2, Amin = 0.505, the log difference is about 1.112 and the
            // denominator is 3*(-0.495)+1.505 = 0.02, so W is about 55.6.
            W = (2 / belt) * (Math.Log(1 + Amin) - Math.Log(1 - Amin)) / (MAXp * (Amin - 1) + Amin + 1); 
            for (int i = 0; i < input_hiden_weights.GetnRows; i++)
                for (int j = 0; j < input_hiden_weights.GetnCols; j++)
                    if (input_hiden_weights[i, j] == 1)
                        input_hiden_weights[i, j] = W;
                    else if (input_hiden_weights[i, j] == -1)
                        input_hiden_weights[i, j] = (-1)*W;

            for (int i = 0; i < hiden_output_weights.GetnRows; i++)
                for (int j = 0; j < hiden_output_weights.GetnCols; j++)
                    if (hiden_output_weights[i, j] == 1)
                        hiden_output_weights[i, j] = W;              

            for (int i = 0; i < hiden_shresholds.GetVectorSize; i++)
                hiden_shresholds[i] =((1+Amin)*(literalsNumber[i] - 1) / 2*W);
            for (int i = 0; i < output_shreholds.GetVectorSize; i++)
                output_shreholds[i] =((1+Amin)*(1 - sameHeadNumber[i]) / 2*W);
        }
        private static double belt = 2;
        //激活函数------------------------------------可调参
        private static double activate_function(double x)
        {
            // Bipolar sigmoid with range (-1, 1) and value 0 at x = 0; belt sets its steepness and
            // also enters W.
            return (2 / (1 + Math.Exp((-1) * x * belt))) - 1;          
        }
        //向前传播
        private void forward()
        {
            RVector hiden_sum = input * input_hiden_weights;
            for (int i = 0; i < hidenNumber; i++ )
                hiden[i] = activate_function(hiden_sum[i] - hiden_shresholds[i]);

            RVector output_sum = hiden * hiden_output_weights;
            for (int i = 0; i < outputNumber; i++ )
                output[i] = activate_function(output_sum[i] - output_shreholds[i]);
        }
        //循环检查
        private bool terminating_checking()
        {
            for (int i = 0; i < output.GetVectorSize; i++)
            {
                // A zero product counts as agreement, so only a strict sign mismatch forces
                // another pass.
                if ( (input[i] * output[i] < 0))    
                    return false;                           
            }
            return true;
        }
        //输入替换为输出
        private void feedback()
        {
            for (int i = 0; i < input.GetVectorSize; i++ )
            {
                input[i] = output[i];
            }
        }
        //不动点
        public void TpFixedPoint()
        {
            for (int i = 0; i < input.GetVectorSize; i++ )
                input[i] = -1;          
            forward();
            int count = 0;
            while (!terminating_checking())
            {
                feedback();
                forward();
                count++;
            }

            // The printed count is the number of feedback passes after the first forward pass.
            Console.WriteLine(count);
        }

  
    }
}
