/*
 * Runs the example program end to end against InterfazSUF and checks the lines it appends to the
 * sales file. xUnit creates a new instance for each test, so each test gets its own temporary
 * folder, which Dispose deletes afterwards. Ejecutar writes the configuration and input files,
 * redirects the console around Main and keeps what was written. Ventas then reads the sales file,
 * whose path comes from DIRECTORIO_ARCHIVO_TRANCOMP in Config.txt. The expected lines are
 * fixed-width records assembled from the constants below.
 */
using System;
using System.IO;
using System.Linq;
using IPoint.Ejemplo;
using Xunit;

namespace IPoint.Pruebas
{
    /// <summary>
    /// Corre el programa de ejemplo como lo hace un usuario: ARCHIVO y Config.txt en una carpeta
    /// temporal, la acción pedida y luego el archivo de ventas que escribe la interfaz.
    /// </summary>
    public class PruebasInterfazSUF : IDisposable
    {
        /// <summary>
        /// {dir} is replaced with the test folder, so the sales file is written inside that folder
        /// and Ventas can read it.
        /// </summary>
        private const string Configuracion = "NRO_LOCAL=L0001\nNRO_CONTRATO=12345\nRUBRO=12\nNRO_SUCURSAL=3\nDIRECTORIO_ARCHIVO_TRANCOMP={dir}/ventas.txt\n";
        /// <summary>
        /// Holds every key the Factura constructor reads, plus SERIE, which only the formulario
        /// action uses.
        /// </summary>
        private const string Factura = "REFERENCIA=1001\nPOS=1\nFECHA=2016-03-05 14:07:09\nCONDICION_IVA=Consumidor_Final\nDEVOLUCION=false\nSERIE=A\nNUMERO=1234\n" +
            "VENDEDOR=7\nCLIENTE_TIPO_DOC=DNI\nCLIENTE_NRO_DOC=12.345.678\nTOTAL=1210.00\nIMPUESTOS=210.00\nCOTIZACION=1\nSUCURSAL=Centro\n";
        /// <summary>
        /// The expected output groups the payments: the two ARS cash payments give E 500.00 (300 +
        /// 200), the card gives T with VI for 310.00, and the USD cash gives D for 400.00 (10.00 ×
        /// 40).
        /// </summary>
        private const string Pagos = "MAPEO=MedioPago;Efectivo;E\nMAPEO=MedioPago;TarjetasCredito;T\nMAPEO=TarjetaCredito;VISA;VI\n" +
            "PAGO=Efectivo;EF;;false;ARS;300.00;1\nPAGO=Efectivo;EF;;false;ARS;200.00;1\nPAGO=TarjetasCredito;TC;VISA;false;ARS;310.00;1\nPAGO=Efectivo;EF;;false;USD;10.00;40\n";
        // Columnas 1-50 (local, contrato, POS, fecha, hora, B, D, sucursal, número) y 52-65
        // (vendedor, tipo y número de documento) de la factura anterior.
        private const string Inicio = "L0001     " + "0000012345" + "01" + "20160305" + "140709" + "B" + "D" + "0003" + "00001234";
        /// <summary>
        /// Expects the seller number 7 as "07" and the document "12.345.678" with its dots removed
        /// and padded to nine digits.
        /// </summary>
        private const string Cliente = "07" + "DNI" + "012345678";

        /// <summary>
        /// A random name keeps runs of different tests from sharing files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private string salida;
        private string error;

        public PruebasInterfazSUF()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Las líneas que se agregan repiten una clave y ganan, porque vale la última.
        /// Sin configuracion (null) no se escribe Config.txt.
        /// </summary>
        private int Ejecutar(string accion, string archivo, string configuracion = "", string parametros = "DirectorioSUF={dir}")
        {
            if (configuracion != null)
                File.WriteAllText(Path.Combine(dir, "Config.txt"), (Configuracion + configuracion).Replace("{dir}", dir));
            string ruta = Path.Combine(dir, "archivo.txt");
            File.WriteAllText(ruta, ("PARAMETROS=" + parametros + "\n" + Factura + archivo).Replace("{dir}", dir));
            // The original writers are kept so that the finally block can restore them. Without
            // that, later tests and the test runner would keep writing into these StringWriters.
            TextWriter salidaOriginal = Console.Out, errorOriginal = Console.Error;
            StringWriter nuevaSalida = new StringWriter(), nuevoError = new StringWriter();
            Console.SetOut(nuevaSalida);
            Console.SetError(nuevoError);
            try
            {
                return Programa.Main(new[] { accion, ruta });
            }
            finally
            {
                Console.SetOut(salidaOriginal);
                Console.SetError(errorOriginal);
                // The output is captured in finally, so it is available even when Main throws.
                salida = nuevaSalida.ToString();
                error = nuevoError.ToString();
            }
        }

        private string[] Ventas()
        {
            string ruta = Path.Combine(dir, "ventas.txt");
            // A missing sales file counts as no lines, which lets error tests assert emptiness
            // with Assert.Empty.
            return File.Exists(ruta) ? File.ReadAllLines(ruta) : new string[0];
        }

        [Fact]
        public void VentaEscribeComprobanteYUnPagoPorGrupo()
        {
            Assert.Equal(0, Ejecutar("venta", Pagos));
            Assert.Equal("SUFAPSA: venta reportada" + Environment.NewLine, salida);
            // The expected net amount 001000.00 equals TOTAL 1210.00 less IMPUESTOS 210.00. The
            // payment lines follow the comprobante line.
            Assert.Equal(new[]
            {
                Inicio + "N" + Cliente + "C" + "0012" + "001000.00" + "000210.00" + "000000.00",
                Inicio + "N" + Cliente + "P" + "E" + "  " + new string('0', 22) + "000500.00",
                Inicio + "N" + Cliente + "P" + "T" + "VI" + new string('0', 22) + "000310.00",
                Inicio + "N" + Cliente + "P" + "D" + "  " + new string('0', 22) + "000400.00",
            }, Ventas());
        }

        [Fact]
        public void AnulacionEscribeSoloElComprobanteConA()
        {
            Assert.Equal(0, Ejecutar("anulacion", Pagos));
            // A rollback writes only the comprobante line, marked A where a sale has N, and writes
            // no payment lines.
            Assert.Equal(new[] { Inicio + "A" + Cliente + "C" + "0012" + "001000.00" + "000210.00" + "000000.00" }, Ventas());
        }

        [Fact]
        public void FormularioAnuladoEscribeAltaYBajaDeUnCentesimo()
        {
            // Without Factura data the form void expects 00 and zeros in the client columns and
            // 0.01 as the amount, once as N and once as A.
            Assert.Equal(0, Ejecutar("formulario", ""));
            Assert.Equal(new[]
            {
                Inicio + "N" + "00DNI000000000" + "C" + "0012" + "000000.01" + "000000.00" + "000000.00",
                Inicio + "A" + "00DNI000000000" + "C" + "0012" + "000000.01" + "000000.00" + "000000.00",
            }, Ventas());
        }

        [Fact]
        public void CierreDeCajaNoEscribeNada()
        {
            // A cash close still needs PARAMETROS and a valid input file, yet leaves the sales
            // file absent or empty.
            Assert.Equal(0, Ejecutar("cierre", Pagos));
            Assert.Equal("SUFAPSA: cierre reportada" + Environment.NewLine, salida);
            Assert.Empty(Ventas());
        }

        [Theory]
        [InlineData("Directorio={dir}", "", "El parámetro DirectorioSUF definido para la interfaz SUF MELDELIA no puede ser vacío.")]
        [InlineData("DirectorioSUF={dir};Otro=1", "", "No se definieró el parámetro DirectorioSUF requerido")]
        [InlineData("DirectorioSUF={dir}/no", "", "El directorio SUF definido no existe")]
        [InlineData("DirectorioSUF={dir}", null, "No existe el archivo de configuración")]
        [InlineData("DirectorioSUF={dir}", "NRO_LOCAL=", "No se configuró el parámetro 'NRO_LOCAL'")]
        [InlineData("DirectorioSUF={dir}", "NRO_CONTRATO=", "No se configuró el parámetro 'NRO_CONTRATO'")]
        [InlineData("DirectorioSUF={dir}", "NRO_SUCURSAL=", "No se configuró el parámetro 'NRO_SUCURSAL'")]
        [InlineData("DirectorioSUF={dir}", "DIRECTORIO_ARCHIVO_TRANCOMP=", "No se configuró el parámetro 'DIRECTORIO_ARCHIVO_TRANCOMP'")]
        [InlineData("DirectorioSUF={dir}", "NRO_LOCAL=L001", "El parámetro 'NRO_LOCAL' del archivo de configuración debe tener de largo 5 caracteres")]
        [InlineData("DirectorioSUF={dir}", "DIRECTORIO_ARCHIVO_TRANCOMP={dir}/no/ventas.txt", "No es posible acceder al archivo")]
        public void ErrorDeParametrosOConfiguracionNoEscribeNada(string parametros, string configuracion, string mensaje)
        {
            // Each case appends one configuration line that overrides the default key, or passes
            // null to omit Config.txt. For example, "L001" is one character shorter than the five
            // that NRO_LOCAL requires.
            Assert.Equal(1, Ejecutar("venta", Pagos, configuracion, parametros));
            Assert.Contains(mensaje, error);
            Assert.Empty(Ventas());
        }

        [Fact]
        public void MapeoDeMediosDePago()
        {
            Assert.Equal(0, Ejecutar("venta", "MAPEO=MedioPago;Efectivo;E\nMAPEO=MedioPago;EFC;X\n" +
                "PAGO=Efectivo;EFC;;false;ARS;100.00;1\nPAGO=Efectivo;EFD;;false;USD;10.00;40\nPAGO=TarjetasCredito;TC;AMEX;false;ARS;50.00;1\n"));
            // Columnas 67-69: el mapeo del código gana al del tipo, el efectivo en dólares va como D
            // y el pago sin mapeo queda en blanco, igual se escribe y se avisa a soporte.
            Assert.Equal(new[] { "X  ", "D  ", "   " }, Ventas().Skip(1).Select(x => x.Substring(66, 3)));
            Assert.Contains("'TC'", error);
            Assert.Contains("'AMEX'", error);
        }

        [Theory]
        [InlineData("MAPEO=MedioPago;Efectivo;EE\nPAGO=Efectivo;EF;;false;ARS;100.00;1\n", "El mapeo de los medios de pago está mal configurado.")]
        [InlineData("MAPEO=MedioPago;TarjetasCredito;T\nMAPEO=TarjetaCredito;VISA;V\nPAGO=TarjetasCredito;TC;VISA;false;ARS;100.00;1\n", "El mapeo de las tarjetas de crédito está mal configurado.")]
        public void MapeoMalConfiguradoNoEscribeNada(string pagos, string mensaje)
        {
            Assert.Equal(1, Ejecutar("venta", pagos));
            Assert.Contains(mensaje, error);
            Assert.Empty(Ventas());
        }

        [Theory]
        [InlineData("Responsable_Inscripto", "true", "XYZ", "12.345.678-9", "AC", "DNI123456789")]
        [InlineData("Consumidor_Final", "false", "", "1234567890", "BD", "DNI000000000")]
        public void CamposComunesDelComprobante(string condicion, string devolucion, string tipoDoc, string nroDoc, string columnas37a38, string columnas54a65)
        {
            // These keys come after the default Factura in the input file, so they replace its
            // values.
            Assert.Equal(0, Ejecutar("venta", "CONDICION_IVA=" + condicion + "\nDEVOLUCION=" + devolucion + "\nCLIENTE_TIPO_DOC=" + tipoDoc + "\nCLIENTE_NRO_DOC=" + nroDoc + "\n"));
            string comprobante = Ventas().Single();
            // Substring(36, 2) is columns 37 and 38, and Substring(53, 12) is columns 54 to 65.
            // The type column expects DNI in both cases. The punctuated nine-digit number keeps
            // its digits, while the ten-digit one is expected as zeros.
            Assert.Equal(columnas37a38, comprobante.Substring(36, 2));
            Assert.Equal(columnas54a65, comprobante.Substring(53, 12));
        }
    }
}
