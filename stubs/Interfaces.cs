// Sustituto de la biblioteca común del host (IPoint.Commons): solo los tipos y miembros que usa
// la interfaz SUF. El host real, que no se puede obtener, es quien implementa estos tipos.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace IPoint.Commons.Interfaces
{
    public interface IExtension
    {
        string CodeName { get; }
    }

    public interface IShopping
    {
        bool ImprimirResultadoEnFactura { get; }

        string ReportarVenta(IFactura factura, bool isRollbackFactura, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);

        string ReportarAnulacionFormulario(string serie, long numero, CondicionIVA condIVa, bool esDevolucion, DateTime fechaAnulacion, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);

        string ReportarCierreCaja(IArqueoCaja arqueo, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection);
    }

    public interface IFactura
    {
        long Referencia { get; }
        List<IFacturaMedioPago> IFacturaMediosPagoSinVales { get; }
        decimal ValorCotizacion { get; }
        int POSNumero { get; }
        DateTime FechaDocumento { get; }
        CondicionIVA TipoDocumentoCondicionIVA { get; }
        bool TipoDocumentoEsDevolucion { get; }
        long NumeroInterno { get; }
        long VendedorNumero { get; }
        string ClienteTipoDocIdentidad { get; }
        string ClienteNroDocumento { get; }
        decimal TotalFinalIVAIncl { get; }
        decimal TotalImpuestos { get; }
        string SucursalNombre { get; }
    }

    public interface IFacturaMedioPago
    {
        TipoMPago TipoMPago { get; }
        string TipoMedioPagoCodigo { get; }
        string TarjetaCreditoCodigo { get; }
        bool TarjetaCreditoEsDebito { get; }
        string MonedaCodigo { get; }
        decimal Monto { get; }
        decimal ValorCotizacion { get; }
    }

    public interface IMapeoCodigosSistema
    {
        MapeCodigosSistemaTipoEntidad Entidad { get; }
        string CodigoIPoint { get; }
        string CodigoExterno { get; }
    }

    public interface IFacturaLinea
    {
    }

    public interface IFacturaTerminoPago
    {
    }

    public interface IArqueoCaja
    {
    }

    public enum MapeCodigosSistemaTipoEntidad
    {
        MedioPago,
        TarjetaCredito
    }

    public enum TipoMPago
    {
        Efectivo,
        TarjetasCredito
    }

    public enum CondicionIVA
    {
        Responsable_Inscripto,
        Consumidor_Final
    }

    public enum ModoTipoDocumento
    {
    }
}
