/*
 * Runs a three-layer threshold network repeatedly until its output equals its input. A caller
 * fills the input vector and both weight matrices, then calls generating to set thresholds from
 * the nonzero pattern of the input-to-hidden weights, then calls TpFixedPoint. Each round, forward
 * maps input through a 0/1 hidden layer and a -1/0/1 output layer, and feedback copies the output
 * back into the input.
 */
using LinearAlgebraLibrary;

namespace AdvancedTp
{
    public class AdvancedTpNW
    {
        public int inputNumber, hidenNumber, outputNumber;

        public RVector input, hiden, output;

        public RMatrix input_hiden_weights, hiden_output_weights;

        public RVector hiden_shresholds, output_shreholds;

        public int iterationNum;

        /// <summary>
        /// Input and output both get literalsNum entries, so the output can be copied straight back
        /// into the input and compared entry by entry.
        /// </summary>
        public AdvancedTpNW(int literalsNum, int clausesNum)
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
		}


        /// <summary>
        /// 根据连接矩阵来生成三层神经网络的阈值向量
        /// </summary>
        public void generating()
        {
            int j_col, i_row;
            double literals_number;
            for (j_col = 0; j_col < hidenNumber; j_col++)
            {
                literals_number = 0;
                for (i_row = 0; i_row < inputNumber; i_row++)
                {
                    if (input_hiden_weights[i_row, j_col] != 0)
                        literals_number += 1;
                }
                // Threshold is the count of nonzero incoming weights minus 0.5, so with 1/0/-1
                // inputs the unit fires only when every input times its weight is 1: a body atom
                // true (1) for weight 1, false (-1) for a negated one (-1); e.g. 3 inputs give 2.5,
                // and 3 - 2.5 = 0.5 passes the 0.5 cutoff.
                hiden_shresholds[j_col] = literals_number - 0.5;
            }
            // With zero output thresholds, an output unit's raw value is just the weighted sum of
            // the firing hidden units.
            for (j_col = 0; j_col < outputNumber; j_col++)
                output_shreholds[j_col] = 0;
        }


        private static double hidden_layer_activate_function(double x)
        {
            return x >= 0.5 ? 1.0 : 0.0;
        }

        private static double output_layer_activate_function(double x)
        {
            // Three-valued cut: a sum of 2 gives 1, a sum of -1 gives -1, and a sum of 0 or 0.4
            // gives 0.
            return x >= 0.5 ? 1 : x <= -0.5 ? -1.0 : 0;
        }


        private void forward()
        {
            RVector temp = input * input_hiden_weights;
            for (int j = 0; j < hidenNumber; j++)
            {
                // Hidden units only ever hold 0 or 1, unlike the input and output, which can be
                // -1.
                hiden[j] = hidden_layer_activate_function(temp[j] - hiden_shresholds[j]);
            }
            RVector temp1 = hiden * hiden_output_weights;
            for (int j = 0; j < outputNumber; j++)
            {
                output[j] = output_layer_activate_function(temp1[j] - output_shreholds[j]);
            }
        }


        private bool terminating_checking()
        {
            for (int i = 0; i < output.GetVectorSize; i++)
            {
                // Exact comparison works because forward only writes -1, 0 or 1 into the output.
                if (input[i] != output[i])
                    return false;
            }
            return true;
        }


        private void feedback()
        {
            for (int i = 0; i < input.GetVectorSize; i++)
            {
                input[i] = output[i];
            }
        }


        public void TpFixedPoint()
        {
            forward();
            // Counting starts after the first pass, so this counts feedback rounds and stays 0
            // when the starting input already reproduces itself.
            iterationNum = 0;
            while (terminating_checking() == false)
            {
                feedback();
                forward();
                iterationNum++;
            }
        }
    }
}
